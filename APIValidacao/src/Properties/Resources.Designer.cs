//------------------------------------------------------------------------------
// Strongly typed access to Resources.resx: the program's shared images (background, top buttons,
// capture quality marks).
//------------------------------------------------------------------------------

namespace APIValidacao.Properties {
    using System;

    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("APIValidacao.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static System.Drawing.Bitmap Transparent {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Transparent", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap circulo_verde_captura {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("circulo_verde_captura", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap circulo_amarelo_captura {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("circulo_amarelo_captura", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap circulo_vermelho_captura {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("circulo_vermelho_captura", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap Topo_Botao_Config {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Topo_Botao_Config", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap Topo_Botao_Fechar {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Topo_Botao_Fechar", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap Topo_Botao_Copiar {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Topo_Botao_Copiar", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap Fundo_Sistema_Validacao {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Fundo_Sistema_Validacao", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap Mensagem_Sucesso {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Mensagem_Sucesso", resourceCulture))); }
        }
    }
}
