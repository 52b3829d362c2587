/*
 * Turns one INFOJsonPackage or a list of them into JSON and back with Newtonsoft.Json's default
 * settings, so byte arrays such as images travel as base64 strings and enums as numbers. Each call
 * sits in a try whose catch only rethrows with throw;, which keeps the original stack trace, so
 * callers see JsonConvert's exceptions directly. Setting the parameter to null afterwards clears
 * only the local reference, not the caller's object.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SyneTra.JsonINFO
{
    public class INFOSerialization
    {
        public string SerializeJson(INFOJsonPackage package)
        {
            String json = String.Empty;
            try
            {
                json = JsonConvert.SerializeObject(package);
                package = null;

            }
            catch (Exception ex)
            {

                throw;
            }
            return json;
        }

        public string SerializeJson(List<INFOJsonPackage> package)
        {
            String json = String.Empty;
            try
            {
                json = JsonConvert.SerializeObject(package);
                package = null;

            }
            catch (Exception ex)
            {

                throw;
            }
            return json;
        }

        public INFOJsonPackage DeserializeJson(String json)
        {
            INFOJsonPackage package = null;
            try
            {
                package = JsonConvert.DeserializeObject<INFOJsonPackage>(json);
                json = null;

            }
            catch (Exception ex)
            {

                throw;
            }
            return package;
        }

        /// <summary>
        /// Expects a JSON array, as written by the list overload; a single package object throws
        /// rather than becoming a one-item list.
        /// </summary>
        public List<INFOJsonPackage> DeserializeListJson(String json)
        {
            List<INFOJsonPackage> packageList = null;
            try
            {
                packageList = JsonConvert.DeserializeObject<List<INFOJsonPackage>>(json);
                json = null;

            }
            catch (Exception ex)
            {

                throw;
            }
            return packageList;
        }
    }
}
