using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.Utilities;

namespace _3S.ElreVia.AlarmConfigurationObjects.CodeGeneration
{
	#region Classes

	#region HelperFBsContextBase and derived
	internal abstract class HelperFBsContextBase
	{
		protected readonly OnlineChangeLicensing _onlineChangeLicensing;
		protected readonly IObject _obj;

		protected HelperFBsContextBase(IObject obj, OnlineChangeLicensing onlineChangeLicensing)
		{
			Debug.Assert(obj != null, "obj != null");
			Debug.Assert(onlineChangeLicensing != null, "onlineChangeLicensing != null");
			_obj = obj;
			_onlineChangeLicensing = onlineChangeLicensing;
		}

		internal OnlineChangeLicensing OnlineChangeLicensing
		{
			get { return _onlineChangeLicensing; }
		}

		internal IObject Object
		{
			get { return _obj; }
		}

		internal abstract string MessageGuidPragma { get; }

		internal string CommonAttributes
		{
			get { return MessageGuidPragma + _onlineChangeLicensing.DefaultAttributes; }
		}
	}

	/// <summary>
	/// Context for an alarm group; the stored object is cast back to AbstractAlarmGroupObject,
	/// which the constructor's parameter type ensures.
	/// </summary>
	internal class AlarmGroupHelperFBsContextSimple : HelperFBsContextBase
	{
		internal AlarmGroupHelperFBsContextSimple(AbstractAlarmGroupObject ago, OnlineChangeLicensing onlineChangeLicensing)
			: base(ago, onlineChangeLicensing)
		{
			Debug.Assert(ago != null, "ago != null");
			Debug.Assert(onlineChangeLicensing != null, "onlineChangeLicensing != null");
		}

		internal AbstractAlarmGroupObject AlarmGroup
		{
			get { return (AbstractAlarmGroupObject)_obj; }
		}

		internal override string MessageGuidPragma
		{
			get { return this.AlarmGroup.MessageGuidPragma; }
		}
	}

	/// <summary>
	/// Adds the alarm enum generator to the alarm group context, reachable through Enum.
	/// </summary>
	internal class AlarmGroupHelperFBsContext : AlarmGroupHelperFBsContextSimple
	{
		private readonly AlarmEnumGeneratorBase _enumGen;

		internal AlarmGroupHelperFBsContext(AbstractAlarmGroupObject ago, AlarmEnumGeneratorBase enumGen, OnlineChangeLicensing onlineChangeLicensing)
			: base(ago, onlineChangeLicensing)
		{
			Debug.Assert(ago != null, "ago != null");
			Debug.Assert(enumGen != null, "enumGen != null");
			Debug.Assert(onlineChangeLicensing != null, "onlineChangeLicensing != null");
			_enumGen = enumGen;
		}

		internal AlarmEnumGeneratorBase Enum
		{
			get { return _enumGen; }
		}
	}

	internal class AlarmConfigurationHelperFBsContext : HelperFBsContextBase
	{
		internal AlarmConfigurationHelperFBsContext(AlarmConfigurationObject alarmConfig, OnlineChangeLicensing onlineChangeLicensing)
			: base(alarmConfig, onlineChangeLicensing)
		{
		}

		internal AlarmConfigurationObject AlarmConfig
		{
			get { return (AlarmConfigurationObject)_obj; }
		}

		internal override string MessageGuidPragma
		{
			get { return AlarmConfig.MessageGuidPragma; }
		}
	}
	#endregion

	#region InhibitOnlineChangeGenerator
	internal sealed class InhibitOnlineChangeGenerator : OriginalDataSourceTypeGenerator
	{
		private readonly HelperFBsContextBase _context;

		internal InhibitOnlineChangeGenerator(HelperFBsContextBase context)
		{
			_context = context;
		}

		internal string InhibitOnlineChangeFbName
		{
			get
			{
				// Spaces in the object name become underscores; for an object named "Alarm
				// Configuration" the result is "__Alm_Alarm_Configuration_InhibitOnlineChange".
				string metaObjName = _context.Object.MetaObject.Name.Replace(' ', '_');
				return string.Format("{0}{1}_InhibitOnlineChange", "__Alm_", metaObjName);
			}
		}

		private string InhibitOnlineChangeFbDeclaration(int iCountLatchVariables, string stMessageGuidPragma)
		{
			// The count is narrowed to a byte without a check, so values above 255 wrap modulo
			// 256; for example, 300 becomes 44.
			byte countLatchVariables = (byte)iCountLatchVariables;
			string configSettingsDeclaration = GetAlarmConfigurationSettingsDeclaration();
			// Doubled braces in the format string produce literal braces, so {implicit on} and
			// {implicit off} appear in the output. The settings line is empty when the object is
			// not an IAlarmConfigurationObject4.
			return string.Format(
@"
{{implicit on}}
{0}
{1}FUNCTION_BLOCK {2}
{{implicit off}}
VAR_INPUT
	m_byNumberOfLatchVariables : BYTE := {3};
	{4}
END_VAR
",
			CompatibilityOriginalDataserverTypeAttribute,
			stMessageGuidPragma,
			this.InhibitOnlineChangeFbName,
			countLatchVariables,
			configSettingsDeclaration
			);
		}

		private string GetAlarmConfigurationSettingsDeclaration()
		{
			// Only objects implementing IAlarmConfigurationObject4 get a settings input; other
			// objects fall through to the empty string.
			IAlarmConfigurationObject4 alarmConfig = _context.Object as IAlarmConfigurationObject4;

			if (alarmConfig != null)
			{
				int iStorageTaskActive = alarmConfig.StorageTaskActive ? 1 : 0;

				int iAlarmSettings = 0;
				// Interval, priority and the 1000 term are added only when the storage task is
				// active; for example, interval 100 and priority 5 give 100 + 5 + 1000 = 1105.
				if (alarmConfig.StorageTaskActive)
				{
					iAlarmSettings = alarmConfig.StorageTaskInterval + alarmConfig.StorageTaskPriority + (iStorageTaskActive * 1000);
				}

				// The two flags add 2000 and 4000 in every case. With ChangeStateToNormal set and
				// AssignInactiveTimestamps clear, the example becomes 1105 + 2000 = 3105. Without
				// an active storage task the value is 0, 2000, 4000 or 6000.
				iAlarmSettings += (alarmConfig.ChangeStateToNormal ? 1 : 0) * 2000
					+ (alarmConfig.AssignInactiveTimestamps ? 1 : 0) * 4000;

				return string.Format("m_iAlarmSettings : UDINT := {0};", iAlarmSettings);
			}

			return string.Empty;
		}

		internal string GenerateCode(List<List<string>> codeTables, string InhibitOnlineChangeGuid, int iCountLatchVariables,
			string stMessageGuidPragma)
		{
			// Writers are declared outside try so finally can close whichever were created.
			StringWriter writer = null;
			XmlTextWriter xmlTextWriter = null;
			try
			{
				writer = new StringWriter();
				xmlTextWriter = new XmlTextWriter(writer);

				// Resulting shape: a pou element with id and name attributes, an interface element
				// holding the attribute text and declaration, and an empty body element.
				xmlTextWriter.WriteStartElement("pou");
				xmlTextWriter.WriteAttributeString("id", InhibitOnlineChangeGuid);
				xmlTextWriter.WriteAttributeString("name", InhibitOnlineChangeFbName);
				xmlTextWriter.WriteStartElement("interface");
				// WriteString escapes XML special characters in the attribute text, while WriteRaw
				// below inserts the declaration unescaped.
				xmlTextWriter.WriteString(CompatibilityDataserverHiddenItemAttribute);
				xmlTextWriter.WriteString(Utils.AttributeNoPrecompileChecks);
				xmlTextWriter.WriteString(_context.OnlineChangeLicensing.AttributesForcedOnlineChangeSuppression);
				xmlTextWriter.WriteString(Utils.AttributeAllowAddRemoveSignature);
				xmlTextWriter.WriteRaw(this.InhibitOnlineChangeFbDeclaration(iCountLatchVariables, stMessageGuidPragma));
				xmlTextWriter.WriteEndElement();
				xmlTextWriter.WriteStartElement("body");
				xmlTextWriter.WriteEndElement();
				xmlTextWriter.WriteEndElement();
			}
			finally
			{
				if (xmlTextWriter != null)
				{
					xmlTextWriter.Close();
				}
				if (writer != null)
				{
					writer.Close();
				}
			}
			// StringWriter keeps its buffer after Close, so ToString still returns the generated
			// XML; if generation throws, the exception propagates before this line.
			return writer.ToString();
		}
	}
	#endregion

	#region OnlineChangeLicensing and derived
	/// <summary>
	/// Decides once, from the object's device and target settings, whether online change is
	/// licensed, and turns that flag into attribute strings for generated code.
	/// </summary>
	internal class OnlineChangeLicensing
	{
		protected readonly bool _ocSupported;

		/// <summary>
		/// Protected so callers go through the typed constructors for alarm groups and alarm
		/// classes, or through the derived type for alarm configurations.
		/// </summary>
		protected OnlineChangeLicensing(IObject obj)
		{
			Debug.Assert(obj != null, "obj != null");
			Debug.Assert(obj.MetaObject != null, "obj.MetaObject  != null");
			_ocSupported = IsOCSupported(obj);
		}

		internal OnlineChangeLicensing(IAlarmGroupObject ago)
			: this((IObject)ago)
		{
		}

		internal OnlineChangeLicensing(IAlarmClassObject aco)
			: this((IObject)aco)
		{
		}

		private static bool IsOCSupported(IObject obj)
		{
			Guid deviceGuid;
			Guid appGuid;
			AlarmCommon.GetDeviceAndAppGuid(obj.MetaObject.ProjectHandle, obj.MetaObject.ObjectGuid, out appGuid, out deviceGuid);
			// An empty device GUID counts as supported without consulting target settings;
			// otherwise the target settings licensing check decides.
			return deviceGuid == Guid.Empty || LocalTargetSettings.OnlineConfigurationChangeLicensedHelp(AlarmCommon.GetTargetSettings(obj));
		}

		internal string DefaultAttributes
		{
			get
			{
				if (_ocSupported)
				{
					return string.Empty;
				}
				// OC is not supported, but still it is possible to put AlarmCofig code and at least one AlarmGroup code, completely inhibiting online change
				return FullInhibitAttribute;
			}
		}

		/// <summary>
		/// Same rule as DefaultAttributes, but the generated attribute is always present, with the
		/// inhibit flag added when online change is not supported.
		/// </summary>
		internal string AttributesWithGenerated
		{
			get
			{
				if (_ocSupported)
				{
					return Utils.AttributeGenerated;
				}
				// OC is not supported, but still it is possible to put AlarmCofig code and at least one AlarmGroup code, completely inhibiting online change
				return Utils.AttributeGeneratedAddFlags(InhibitOnlineChangeCompletelySignFlag);
			}
		}

		internal bool OnlineChangeSupported
		{
			get { return _ocSupported; }
		}

		/// <summary>
		/// Ignores licensing and always returns the inhibit attribute; GenerateCode writes it into
		/// every helper block interface.
		/// </summary>
		internal string AttributesForcedOnlineChangeSuppression
		{
			get { return FullInhibitAttribute; }
		}

		private string FullInhibitAttribute
		{
			get
			{
				return string.Format("{{attribute '{0}' := '{1}'}}",
					 CompileAttributes.ATTRIBUTE_SIGNATURE_FLAG,
					 (long)this.InhibitOnlineChangeCompletelySignFlag);
			}
		}

		private SignatureFlag InhibitOnlineChangeCompletelySignFlag
		{
			get { return (SignatureFlag)(0x400000000L | 0x1000000L); }
		}
	}

	/// <summary>
	/// Licensing for an alarm configuration that also resolves the application GUID used to look up
	/// that application's precompile context.
	/// </summary>
	internal class OnlineChangeLicensingAppBased : OnlineChangeLicensing
	{
		private readonly Guid _appGuid;

		internal OnlineChangeLicensingAppBased(IAlarmConfigurationObject aco)
			: base(aco)
		{
			_appGuid = AlarmCommon.GetApplicationGuid(aco.MetaObject.ProjectHandle, aco.MetaObject.ObjectGuid);
		}

		internal IEnumerable<IMetaObject> FindAllLicensingPOUsRelevantObjects()
		{
			// The null-conditional yields null when no precompile context exists for the
			// application, which leads to the early exit below.
			ILibraryTable2 libraryTable2 = (ILibraryTable2)((IPreCompileContext9)APEnvironment.LanguageModelMgr.GetPrecompileContext(_appGuid))?.LibraryTable;
			if (libraryTable2 == null)
			{
				// Because this is an iterator, the scheduling runs only when the sequence is
				// enumerated, and the sequence is then empty.
				AlarmConfigPutLanguageModelScheduler.ScheduleAlarmConfigPutLicensingLanguageModel();
				yield break;
			}

			// Case-insensitive set, so library IDs match project IDs regardless of case.
			HashSet<string> referencedLibs = new System.Collections.Generic.HashSet<string>(StringComparer.OrdinalIgnoreCase);  // libs referenced from this.application
			foreach (string referencedLib in libraryTable2.AllReferencedLibraries())
			{
				referencedLibs.Add(referencedLib);
			}

			foreach (IProject project in APEnvironment.Engine.Projects.Projects)
			{
				// Only the primary project and library projects referenced by the application are
				// scanned.
				if (project.Primary || (project.Library && referencedLibs.Contains(project.Id)))
				{
					foreach (Guid guid in APEnvironment.ObjectMgr.GetAllObjects(project.Handle))
					{
						IMetaObjectStub stub = APEnvironment.ObjectMgr.GetMetaObjectStub(project.Handle, guid);
						// Takes top-level objects only (no parent) whose type implements
						// IAlarmGroupTemplateObject; each is read and yielded lazily.
						if (stub.ParentObjectGuid == Guid.Empty && typeof(IAlarmGroupTemplateObject).IsAssignableFrom(stub.ObjectType))
						{
							yield return APEnvironment.ObjectMgr.GetObjectToRead(stub.ProjectHandle, stub.ObjectGuid);
						}
					}
				}
			}
		}
	}
	#endregion

	#endregion
}
