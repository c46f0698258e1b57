// Stand-in for the host IDE platform: base of the providers that generate the language model of an object
// (wrapped in one language-model element with the application it belongs to) and the data-source
// compatibility attributes of older compiler versions.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using _3S.ElreVia.ApplicationObject;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.LanguageModelUtilities.DataSources
{
    public abstract class AbstractDataSourceLanguageModelProvider : ILanguageModelProvider
    {
        protected AbstractDataSourceLanguageModelProvider(IObject obj)
        {
            Object = obj;
        }

        protected IObject Object { get; }

        protected Guid ApplicationGuid
        {
            get
            {
                IMetaObject metaObject = Object.MetaObject;
                IObjectManager objectManager = SystemInstances.ObjectMgr;
                for (Guid guid = metaObject.ParentObjectGuid; guid != Guid.Empty && objectManager.ExistsObject(metaObject.ProjectHandle, guid); )
                {
                    IMetaObjectStub stub = objectManager.GetMetaObjectStub(metaObject.ProjectHandle, guid);
                    if (typeof(IApplicationObject).IsAssignableFrom(stub.ObjectType))
                    {
                        return guid;
                    }
                    guid = stub.ParentObjectGuid;
                }
                return Guid.Empty;
            }
        }

        protected string CompatibilityAttributeDataserverLanguageModelProvider => DataSourceAttribute("DataSourceLanguageModelProvider");

        protected string CompatibilityAttributeDataserverIgnoreParent => DataSourceAttribute("DataSourceIgnoreParent");

        public string GetLanguageModel()
        {
            var writer = new StringWriter();
            using (var xml = new XmlTextWriter(writer))
            {
                xml.WriteStartElement("language-model");
                Guid applicationGuid = ApplicationGuid;
                if (applicationGuid != Guid.Empty)
                {
                    xml.WriteAttributeString("application-id", applicationGuid.ToString());
                }
                xml.WriteAttributeString("object-id", Object.MetaObject.ObjectGuid.ToString());
                xml.WriteRaw(GenerateLanguageModel(new List<List<string>>()));
                xml.WriteEndElement();
            }
            return writer.ToString();
        }

        protected abstract string GenerateLanguageModel(List<List<string>> codeTables);

        internal static string DataSourceAttribute(string stName)
        {
            return CompilerVersions.GE_V35_1 && !CompilerVersions.GE_V35_17 ? "{attribute '" + stName + "'}" : string.Empty;
        }
    }
}
