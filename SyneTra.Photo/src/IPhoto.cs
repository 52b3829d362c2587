/*
 * Declares the disposable contract that photo devices implement; executeCommand takes an
 * INFOPhoto, while setProperty and setCommand take plain integer id and value pairs.
 */
using System;
using System.Runtime.Serialization.Json;

using SyneTra.JsonINFO;

namespace SyneTra.Photo
{
    public interface IPhoto : IDisposable
    {
        event PhotoEventHandler onExecutedCommand;
        /// <summary>
        /// Its signature matches PhotoEventHandler, so this method can be attached to
        /// onExecutedCommand.
        /// </summary>
        void setCallBack(Object sender, PhotoEventArgs e);
        void executeCommand(INFOPhoto PhotoAttr);
        void live();
        Boolean isOpen();
        Boolean isDevicePresent();
        void initialize();
        void setProperty(int pPropertyId, int pPropertyValue);
        void setCommand(int pCommandId, int pCommandValue);
        void takePicture();

    }
}
