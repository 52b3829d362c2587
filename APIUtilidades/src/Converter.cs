namespace APIUtilidades
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;

    public class Converter
    {
        #region Public Methods

        /// <summary>
        /// Recebe um byte e converte-o para uma imagem
        /// </summary>
        /// <param name="img">Recebe uma imagem em bytes.</param>
        /// <returns></returns>
        public static Image ByteToImage(byte[] img)
        {
            try
            {
                //Clona a imagem para evitar que, a variável "img" seja excluída da memória, por isso, se alterar usando
                //a variável "img" então trafica, pois ela está mapeada em alto nível de I/O.
                //O stream não é descartado: a imagem lida pelo GDI+ precisa dele enquanto existir.
                MemoryStream ms = new MemoryStream(((byte[])img.Clone()));
                return Image.FromStream(ms);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Recebe uma imagem e converte-a para bytes
        /// </summary>
        /// <param name="img">Recebe uma imagem.</param>
        /// <returns></returns>
        public static byte[] ImageToByte(Image img)
        {
            try
            {
                Image m = (Image)img.Clone();

                //Clona a imagem para evitar que, a variável "img" seja excluída da memória.
                //E grava o arquivo em um dataStream.
                using (MemoryStream ms = new MemoryStream())
                using (m)
                {
                    m.Save(ms, ImageFormat.Jpeg);
                    return ms.ToArray();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Recebe uma imagem e converte-a para string em Base64.
        /// </summary>
        /// <param name="img"></param>
        /// <returns></returns>
        public static string ImageToStringBase64(Image img)
        {
            try
            {
                //Clona a imagem para evitar que, a variável "img" seja excluída da memória.
                //E grava o arquivo em um dataStream.
                Image m = (Image)img.Clone();
                using (MemoryStream ms = new MemoryStream())
                using (m)
                {
                    m.Save(ms, ImageFormat.Png);
                    return Convert.ToBase64String(ms.ToArray());
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion Public Methods
    }
}
