using System.Xml.Serialization;

namespace Lorvolin.GMProgrammer.GMObjectManagement.DeviceManagement.ExDeviceCacheClass
{
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public partial class ExDeviceCacheDescription
    {

        private ExDeviceCacheDescriptionDeviceIdentification[] deviceIdentificationField;
        [XmlElement("DeviceIdentification")]
        public ExDeviceCacheDescriptionDeviceIdentification[] DeviceIdentification
        {
            get
            {
                return this.deviceIdentificationField;
            }
            set
            {
                this.deviceIdentificationField = value;
            }
        }
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class ExDeviceCacheDescriptionDeviceIdentification
    {
        private int typeField;
        public int Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        private string idField;
        public string Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        private string versionField;
        public string Version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
            }
        }
    }
}
