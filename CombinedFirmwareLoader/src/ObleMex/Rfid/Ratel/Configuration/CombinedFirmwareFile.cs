using System;
using System.IO;
using System.Xml.Serialization;

namespace ObleMex.Rfid.Ratel.Configuration
{
    /// <summary>
    /// A combined firmware file (.cff): the actions to apply, in order, as XML. Each action is an
    /// element named after its class.
    /// </summary>
    [Serializable]
    public class CombinedFirmwareFile
    {
        [XmlArrayItem(typeof(LoaderActionVerify))]
        [XmlArrayItem(typeof(LoaderActionRadioFirmware))]
        [XmlArrayItem(typeof(LoaderActionControlFirmware))]
        [XmlArrayItem(typeof(LoaderActionOemUpdate))]
        public LoaderAction[] Actions { get; set; }

        public static CombinedFirmwareFile Load(string filename)
        {
            using (var stream = File.OpenRead(filename))
            {
                return (CombinedFirmwareFile)new XmlSerializer(typeof(CombinedFirmwareFile)).Deserialize(stream);
            }
        }
    }
}
