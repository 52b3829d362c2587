/*
 * Gives COM clients a single object for WSQ images. Each Load method builds a WSQImage from WSQ or
 * bitmap input (bytes, a file or a GDI bitmap handle) and keeps it in _wsq, disposing any earlier
 * one. The Save methods then write that image out as WSQ or as BMP. Call a Load method before
 * either Save, or Save throws.
 */
using System;
using System.Runtime.InteropServices;

namespace Valid.WSQ
{
    /// <summary>
    /// AutoDual gives COM clients a class interface for both early and late binding.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true)]
    public class WSQImageX
    {
        private WSQImage _wsq;

        #region Public Methods

        public WSQImageX()
        {
        }

        public void LoadWSQFromMemory(ref byte[] content)
        {
            System.IO.MemoryStream ms = new System.IO.MemoryStream(content);
            // FromWSQ must have read all it needs before the stream is disposed below.
            Guardar(WSQImage.FromWSQ(ms));
            ms.Dispose();
            ms = null;
        }

        public void LoadWSQFromFile(string filename)
        {
            // FileShare.Read lets other readers open the file while it is decoded.
            System.IO.FileStream fs = System.IO.File.Open(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
            try
            {
                Guardar(WSQImage.FromWSQ(fs));
            }
            finally
            {
                fs.Close();
            }
        }

        public void LoadBMPFromMemory(ref byte[] content)
        {
            System.IO.MemoryStream ms = new System.IO.MemoryStream(content);
            System.Drawing.Bitmap bmp = (System.Drawing.Bitmap)System.Drawing.Bitmap.FromStream(ms);
            try
            {
                Guardar(WSQImage.FromBitmap(bmp));
            }
            finally
            {
                bmp.Dispose();
                bmp = null;
                ms.Dispose();
            }
        }

        public void LoadBMPFromFile(string filename)
        {
            System.Drawing.Bitmap bmp = (System.Drawing.Bitmap)System.Drawing.Bitmap.FromFile(filename);
            try
            {
                Guardar(WSQImage.FromBitmap(bmp));
            }
            finally
            {
                // FromFile keeps the file locked until the bitmap is disposed.
                bmp.Dispose();
                bmp = null;
            }
        }

        public void LoadBMPFromHandle(System.IntPtr hwnd)
        {
            // FromHbitmap copies the GDI bitmap, so disposing bmp does not free the handle; the
            // caller still owns it.
            System.Drawing.Bitmap bmp = System.Drawing.Bitmap.FromHbitmap(hwnd);
            try
            {
                Guardar(WSQImage.FromBitmap(bmp));
            }
            finally
            {
                bmp.Dispose();
                bmp = null;
            }
        }

        /// <summary>
        /// Keeps a newly built image, disposing the one it replaces; a load that throws never
        /// gets here, so the earlier image stays.
        /// </summary>
        private void Guardar(WSQImage wsq)
        {
            this._wsq?.Dispose();
            this._wsq = wsq;
        }

        public void SaveWSQ(string filename)
        {
            if (this._wsq != null)
                this._wsq.Save(filename);
            else
                throw new Exception("WSQ não carregado!");
        }

        public void SaveBMP(string filename)
        {
            // This always writes BMP, whatever extension the file name has.
            if (this._wsq != null)
                this._wsq.Bitmap.Save(filename, System.Drawing.Imaging.ImageFormat.Bmp);
            else
                throw new Exception("WSQ não carregado!");
        }

        /// <summary>
        /// There is no Dispose method, so the image held last is released only when the garbage
        /// collector finalizes this object.
        /// </summary>
        ~WSQImageX()
        {
            if (this._wsq != null)
            {
                this._wsq.Dispose();
                this._wsq = null;
            }
        }

        #endregion
    }
}
