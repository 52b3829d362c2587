namespace APIUtilidades
{
    using System;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;

    public class Cryptografia
    {
        #region Private Fields

        private static TripleDESCryptoServiceProvider clientDESCryptoServiceProvider = new TripleDESCryptoServiceProvider();

        #endregion Private Fields

        #region Public Properties

        public static byte[] Key { get => clientDESCryptoServiceProvider.Key; set => clientDESCryptoServiceProvider.Key = value; }
        public static byte[] IV { get => clientDESCryptoServiceProvider.IV; set => clientDESCryptoServiceProvider.IV = value; }

        #endregion Public Properties

        #region Public Methods

        public static string EncryptString(string AString)
        {
            //Create an instance of the TripleDES class using the default settings specified in the Framework
            ICryptoTransform ct = clientDESCryptoServiceProvider.CreateEncryptor();
            MemoryStream ms = null;
            CryptoStream cs = null;
            StreamWriter sw = null;
            string s;

            try
            {
                //Create a new MemoryStream
                //Add a CryptoStream using objMemoryStream, ICryptoTransform created above and CryptoStreamMode.Write
                ms = new MemoryStream();
                cs = new CryptoStream(ms, ct, CryptoStreamMode.Write);

                //Create a StreamWriter and write the string ourselves to the CryptoStream, close the StreamWriter, then close the CryptoStream, followed by the MemoryStream
                sw = new StreamWriter(cs, Encoding.GetEncoding("iso-8859-1"));
                sw.Write(AString);
                sw.Flush();
                cs.FlushFinalBlock();
                ms.Position = 0;

                //Create new byte array the size of the MemoryStream
                byte[] baContents = new byte[checked((int)(ms.Length + 1))];

                //Read from the MemoryStream to the byte array
                ms.Read(baContents, 0, checked((int)ms.Length));

                //Convert the baData array to a Base64 string
                s = Convert.ToBase64String(baContents);
            }
            finally
            {
                //Close all object and clean up references
                sw.Close();
                cs.Close();
                ms.Close();
            }

            return s;
        }

        public static string DecryptString(string AString)
        {
            string CodigoD = "";
            MemoryStream ms = null;
            CryptoStream cs = null;

            //Convert the string to a byte array
            byte[] baData = Convert.FromBase64String(AString);

            try
            {
                //Create a new MemoryStream to be used for decryption then add a CryptoStream using MemoryStream using an ICryptoTransform and a CryptoStreamMode
                ms = new MemoryStream();
                ICryptoTransform ct = clientDESCryptoServiceProvider.CreateDecryptor();
                cs = new CryptoStream(ms, ct, CryptoStreamMode.Write);

                cs.Write(baData, 0, checked(baData.Length - 1));
                cs.FlushFinalBlock();

                ms.Position = 0;

                //Create a new array the size of the MemoryStream
                int iLen = checked((int)ms.Length);
                baData = new byte[checked((iLen - 1) + 1)];

                //Read from MemoryStream into byte array
                ms.Read(baData, 0, iLen);

                foreach (char c in baData)
                {
                    CodigoD += Convert.ToString(c);
                }
            }
            finally
            {
                //Close all objects and finish up cleaning up references
                cs.Close();
                ms.Close();
            }

            return CodigoD;
        }

        #endregion Public Methods
    }
}
