/*
 * Compares a captured fingerprint with a reference one, using the engine named by the MatchLib app
 * setting, and turns the result into a validation outcome. Match.RealizarMatch reads the setting,
 * checks the input and dispatches to MatchNBIS, MatchSourceAFIS or MatchGriaule. Each engine takes
 * a Match1x1 and returns a RetornoMatch1x1 whose IsMatch decides between VerificacaoOk and
 * NaoValidado. MatchNBIS and MatchSourceAFIS each lock their own static object, so calls to one of
 * them run one at a time across threads.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.ConstrainedExecution;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using System.Net.Security;
using Newtonsoft.Json;
using APIValidacao.INFO;

namespace APIUtilidades.Classes
{
    public class Match
    {

        private static object mutex = new object();
        /// <summary>
        /// Resolves the engine name before looking at the input, so an unrecognised name returns
        /// NaoValidado even for empty captures. For example, a MatchLib of 'nbis' becomes 'NBIS'
        /// and is used. ' nbis ' becomes ' NBIS ', which is not blank after Trim yet fails the name
        /// check, so it yields NaoValidado.
        /// </summary>
        public async Task<EnumINFO.TipoRetornoValidacao> RealizarMatch(Match1x1 pObj)
        {
           

            string bibliotecaMatch = "GRIAULE";

            try
            {
                // A missing MatchLib key gives null, which throws on ToUpper; the catch then falls
                // back to GRIAULE, as a blank value does.
                bibliotecaMatch = System.Configuration.ConfigurationManager.AppSettings["MatchLib"];
                bibliotecaMatch = bibliotecaMatch.ToUpper();
                if (bibliotecaMatch.Trim() == "")
                {
                    bibliotecaMatch = "GRIAULE";
                }
                else
                {
                    if (bibliotecaMatch != "GRIAULE" && bibliotecaMatch != "NBIS" && bibliotecaMatch != "SOURCEAFIS")
                    {
                        return EnumINFO.TipoRetornoValidacao.NaoValidado;
                    }
                }
            }
            catch (Exception e)
            {
                bibliotecaMatch = "GRIAULE";
            }

            try
            {
                RetornoMatch1x1 retorno;

                // Only DigitalCaptura and TemplateCaptura are checked here; the validation fields
                // reach the engine unchecked.
                if (pObj == null || pObj.DigitalCaptura == null || pObj.TemplateCaptura == null)
                {
                    return EnumINFO.TipoRetornoValidacao.DigitalNaoAptaParaValidacao;
                }

                switch (bibliotecaMatch)
                {
                    case "NBIS":
                        retorno = MatchNBIS.RealizaMatch1x1(pObj);
                        break;
                    case "SOURCEAFIS":
                        retorno = MatchSourceAFIS.RealizaMatch1x1(pObj);
                        break;
                    case "GRIAULE":
                        retorno = await MatchGriaule.RealizaMatch1x1(pObj);
                        break;
                    default:
                        return EnumINFO.TipoRetornoValidacao.NaoValidado;
                }

                // Any result other than IsMatch true, including false, maps to NaoValidado.
                return retorno.IsMatch == true ? EnumINFO.TipoRetornoValidacao.VerificacaoOk : EnumINFO.TipoRetornoValidacao.NaoValidado;
            }
            catch (Exception pErro)
            {
                throw pErro;
            }
        }
    }

    public class MatchGriaule
    {
        private static object mutex = new object();
        public static async Task<RetornoMatch1x1> RealizaMatch1x1(Match1x1 pObj)
        {

            RetornoMatch1x1 objRetorno = null;

            try
            {
                await Task.Run(() =>
                {
                    using (Bitmap bmp1 = Nbis.Wsq.FromWsqToBitmap(pObj.DigitalCaptura))
                    using (Bitmap bmp2 = Nbis.Wsq.FromWsqToBitmap(pObj.DigitalValidacao))
                    {
                        int pontuacao = GrFinger.Verificador.Comparar(GrFinger.Extrator.Extrair(bmp1, 500), GrFinger.Extrator.Extrair(bmp2, 500));

                        objRetorno = new RetornoMatch1x1();
                        objRetorno.Identificador = pObj.Identificador;
                        objRetorno.Score = pontuacao;
                        objRetorno.IsMatch = pontuacao >= 30;
                    }
                });
            }
            catch (Exception pErro)
            {
                throw pErro;
            }

            return objRetorno;
        }
    }

    public class MatchNBIS
    {
        private static object mutex = new object();
        /// <summary>
        /// Decodes both WSQ images to bitmaps, extracts minutiae from each and scores them with the
        /// NBIS matcher. A score of 30 or more counts as a match, so 29 gives IsMatch false and 30
        /// gives true. The score and the caller's Identificador are copied into the result. The
        /// static lock allows only one NBIS comparison at a time in the process.
        /// </summary>
        public static RetornoMatch1x1 RealizaMatch1x1(Match1x1 pObj)
        {
            RetornoMatch1x1 objRetorno = null;

            lock (mutex)
            {

                Bitmap bmp1 = null;
                Bitmap bmp2 = null;

                try
                {
                    bmp1 = Nbis.Wsq.FromWsqToBitmap(pObj.DigitalCaptura);
                    bmp2 = Nbis.Wsq.FromWsqToBitmap(pObj.DigitalValidacao); 

                    Nbis.Minutia[] minutiae1 = Nbis.DetectMinutiae.FromBitmap(bmp1, 500);
                    Nbis.Minutia[] minutiae2 = Nbis.DetectMinutiae.FromBitmap(bmp2, 500);

                    int pontuacao = Nbis.Matcher.Compare(minutiae1, minutiae2);

                    objRetorno = new RetornoMatch1x1();

                    objRetorno.Identificador = pObj.Identificador;
                    objRetorno.IsMatch = false;
                    objRetorno.Score = pontuacao;

                    if (pontuacao >= 30)
                    {
                        objRetorno.IsMatch = true;
                    }
                }
                catch (Exception pErro)
                {
                    throw pErro;
                }
                finally
                {
                    // Also reached when decoding or minutiae detection throws.
                    if (bmp1 != null)
                    {
                        bmp1.Dispose();
                    }

                    if (bmp2 != null)
                    {
                        bmp2.Dispose();
                    }
                }
            }

            return objRetorno;
        }
    }

    public class MatchSourceAFIS
    {
        private static object mutex = new object();
        public static RetornoMatch1x1 RealizaMatch1x1(Match1x1 pObj)
        {
            lock (mutex)
            {
                using (Bitmap bmp1 = Nbis.Wsq.FromWsqToBitmap(pObj.DigitalCaptura))
                using (Bitmap bmp2 = Nbis.Wsq.FromWsqToBitmap(pObj.DigitalValidacao))
                {
                    var captura = new SourceAFIS.FingerprintTemplate(bmp1, 500);
                    var validacao = new SourceAFIS.FingerprintTemplate(bmp2, 500);
                    double pontuacao = new SourceAFIS.FingerprintMatcher(captura).Match(validacao);

                    return new RetornoMatch1x1
                    {
                        Identificador = pObj.Identificador,
                        Score = (int)pontuacao,
                        IsMatch = pontuacao >= 30
                    };
                }
            }
        }


    }




    /// <summary>
    /// Input to a 1:1 comparison, holding a capture pair (image and template) and a validation
    /// pair. RealizarMatch requires both capture fields, and MatchNBIS compares DigitalCaptura with
    /// DigitalValidacao.
    /// </summary>
    public class Match1x1
    {
        public bool IsProfissional { get; set; }
        public string Identificador { get; set; }
        public EnumINFO.Biometrias Indice { get; set; }
        public byte[] DigitalCaptura { get; set; }
        public byte[] TemplateCaptura { get; set; }
        public byte[] DigitalValidacao { get; set; }
        public byte[] TemplateValidacao { get; set; }
    }

    /// <summary>
    /// Result of a 1:1 comparison: whether the engine took the pair as the same finger, the
    /// caller's Identificador and the engine's score.
    /// </summary>
    public class RetornoMatch1x1
    {
        public bool IsMatch { get; set; }
        public string Identificador { get; set; }
        public int Score { get; set; }
    }
}
