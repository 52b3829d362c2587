/*
 * Compares the faces in two photos with FaceRecognitionDotNet. RetornarModelFiles must run first:
 * it checks that every model file the library names exists in the model directory. It also creates
 * the shared FaceRecognition instance that RealizarMatchFace uses. All state is static, so every
 * instance shares the directories set by the last constructor call, the model list and the
 * recognizer.
 */
using FaceRecognitionDotNet;
using System;
using System.Collections.Generic;
using System.Drawing;
using Image = System.Drawing.Image;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Componente.Facial.Classes
{
    public class ValidacaoFacial
    {
        #region Variaveis auxiliares
        private static string _strImageDirectory = "Images";
        private static string _strModelDirectory = "Models";
        private static string _strResultDirectory = "Result";
        private static string _strModelTempDirectory = "TempModels";

        /// <summary>
        /// Appended to on every RetornarModelFiles call, so repeated calls repeat the same names.
        /// </summary>
        private static IList<string> _lstModelFiles = new List<string>();
        private static FaceRecognition _FaceRecognition;
        #endregion

        /// <summary>
        /// A null or empty argument restores that default; any other value overwrites the static
        /// field for every instance.
        /// </summary>
        public ValidacaoFacial(string ImageDirectory = null,
                               string ModelDirectory = null,
                               string ResultDirectory = null,
                               string ModelTempDirectory = null)
        {
            if (string.IsNullOrEmpty(ImageDirectory)) _strImageDirectory = "Images"; else _strImageDirectory = ImageDirectory;
            if (string.IsNullOrEmpty(ModelDirectory)) _strModelDirectory = "Models"; else _strModelDirectory = ModelDirectory;
            if (string.IsNullOrEmpty(ResultDirectory)) _strResultDirectory = "Result"; else _strResultDirectory = ResultDirectory;
            if (string.IsNullOrEmpty(ModelTempDirectory)) _strModelTempDirectory = "TempModels"; else _strModelTempDirectory = ModelTempDirectory;
        }

        public IList<string> RetornarModelFiles()
        {
            List<string> fileNames = null;
            string location = null;

            try
            {
                // Finds FaceRecognitionModels by reflection in the FaceRecognitionDotNet assembly.
                // Each of its public static methods returns a model file name.
                var modelClass = typeof(FaceRecognition).Assembly.GetTypes().FirstOrDefault(t => t.Name == "FaceRecognitionModels");
                var methods = modelClass.GetMethods(BindingFlags.Static | BindingFlags.Public);
                fileNames = new List<string>();
                foreach (MethodInfo method in methods)
                {
                    // The 194-point pose predictor model is neither required nor listed.
                    if (method.Name == "GetPosePredictor194PointModelLocation")
                        continue;

                    var fileName = method.Invoke(null, BindingFlags.Static | BindingFlags.Public, null, null, null) as string;
                    fileNames.Add(fileName);
                    location = Path.Combine(_strModelDirectory, fileName);
                    if (File.Exists(location)) continue;
                    // The first missing file aborts the call. Names reach the shared list only
                    // after all files exist, so a failure adds none.
                    throw new Exception("Modelos não encontrados.");
                }
                foreach (string item in fileNames)
                    _lstModelFiles.Add(item);
                // Created from the model directory only after every model file has been found
                // there; the recognizer of an earlier call is released first.
                if (_FaceRecognition != null) _FaceRecognition.Dispose();
                _FaceRecognition = FaceRecognition.Create(_strModelDirectory);

                return _lstModelFiles;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public Tuple<bool, double> RealizarMatchFace(Image imgComparacao1, Image imgComparacao2)
        {
            FaceRecognitionDotNet.Image imgOriginal = null;
            FaceRecognitionDotNet.Image imgRecomparacao = null;
            FaceRecognitionDotNet.FaceEncoding[] faceEncodingOriginal = null;
            FaceRecognitionDotNet.FaceEncoding[] faceEncodingRecomparacao = null;
            Tuple<bool, double> oRetorno = null;
            string filename = null;
            try
            {
                // Each image is saved to a file in the working directory, named with the current
                // tick count, because LoadImageFile takes a path. The file is deleted right after
                // loading.
                filename = Path.Combine(Environment.CurrentDirectory, "imgout_" + DateTime.Now.Ticks + ".jpg");
                imgComparacao1.Save(filename);

                imgOriginal = FaceRecognitionDotNet.FaceRecognition.LoadImageFile(filename);
                File.Delete(filename);

                filename = Path.Combine(Environment.CurrentDirectory, "imgout_" + DateTime.Now.Ticks + ".jpg");
                imgComparacao2.Save(filename);

                imgRecomparacao = FaceRecognitionDotNet.FaceRecognition.LoadImageFile(filename);
                File.Delete(filename);

                // Uses the static recognizer, so RetornarModelFiles must have succeeded before
                // this method is called.
                faceEncodingOriginal = _FaceRecognition.FaceEncodings(imgOriginal).ToArray();
                faceEncodingRecomparacao = _FaceRecognition.FaceEncodings(imgRecomparacao).ToArray();

                int itensImgOriginal = faceEncodingOriginal.ToList().Count();
                int itensImgRecomparacao = faceEncodingRecomparacao.ToList().Count();

                // Exactly one face per image is required. Zero or several faces throw, with a
                // message naming the first or second image.
                if (itensImgOriginal == 0) throw new Exception("Não foi possível encontrar uma face na primeira imagem");
                if (itensImgRecomparacao == 0) throw new Exception("Não foi possível encontrar uma face na segunda imagem");
                if (itensImgOriginal > 1) throw new Exception("Mais de uma face encontrada na primeira imagem!!!");
                if (itensImgRecomparacao > 1) throw new Exception("Mais de uma face encontrada na segunda imagem!!!");

                // The double is always 0.0; only the bool carries the decision.
                oRetorno = new Tuple<bool, double>(false, 0.0);

                foreach (FaceRecognitionDotNet.FaceEncoding faceEncodingItemOriginal in faceEncodingOriginal)
                {
                    // With tolerance 0.6, CompareFaces returns true for each known encoding whose
                    // distance to the probe is at most 0.6, so lower values are stricter. With one
                    // face per image this gives a single bool, which becomes the result.
                    var results = FaceRecognitionDotNet.FaceRecognition.CompareFaces(faceEncodingRecomparacao,
                                                faceEncodingItemOriginal, 0.6);

                    foreach (bool item in results)
                        oRetorno = new Tuple<bool, double>(item, 0.0);
                }

                return oRetorno;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The images and the encodings are released however the comparison ends, also
                // when a photo has no face or several.
                if (imgOriginal != null) imgOriginal.Dispose();
                if (imgRecomparacao != null) imgRecomparacao.Dispose();

                if (faceEncodingOriginal != null)
                    foreach (FaceRecognitionDotNet.FaceEncoding faceEncodingItemOriginal in faceEncodingOriginal)
                        faceEncodingItemOriginal.Dispose();

                if (faceEncodingRecomparacao != null)
                    foreach (FaceRecognitionDotNet.FaceEncoding faceEncodingItemRecomparacao in faceEncodingRecomparacao)
                        faceEncodingItemRecomparacao.Dispose();
            }
        }
    }
}
