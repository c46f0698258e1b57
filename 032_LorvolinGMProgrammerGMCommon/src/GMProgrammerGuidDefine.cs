using System;

namespace Lorvolin.GMProgrammer.GMCommon
{
	/// <summary>
	/// Every member is a fixed identity compared by value, so editing a value stops it matching
	/// what it identified. A malformed string throws while the class initializes, and any later
	/// member access then fails with TypeInitializationException. Guid cannot be const, so these
	/// values cannot appear in attribute arguments or switch case labels.
	/// </summary>
	public static class GMProgrammerGuidDefine
	{
		#region Main Window

		/// <summary>
		/// Main window and message categories
		/// </summary>
		public static readonly Guid GUIDMAINFORM = new Guid("{6B8D8E26-27AB-4CED-A9A3-ECECCEC50FAE}");
		public static readonly Guid GUIDSCRIPTMESSAGECATEGORY = new Guid("{CE7E9A50-7AE0-4459-B4A2-A842DCD94511}");

		#endregion

		#region Command Categories

		/// <summary>
		/// Command categories
		/// </summary>
		public static readonly Guid GMCATEGORY = new Guid("{A216B0DF-3016-49a1-9643-5450AB515848}");
		public static readonly Guid GMADDDEVICECATEGORY = new Guid("{33506EBA-AA24-4A4D-9287-C0EA17CD974C}");
		/// <summary>
		/// Guid parsing accepts braces and either letter case, so mixed casing in this file does
		/// not change any value.
		/// </summary>
		public static readonly Guid GUIDONLINECOMMANDCATEGORY = new Guid("{8ddbe3c7-2966-4ba9-a27b-7db46265241d}");
		public static readonly Guid GUIDSMARTCODINGCOMMANDCATEGORY = new Guid("{F3D77C89-A55C-48C7-9170-F2E147943E7C}");
		public static readonly Guid CATEGORYALARMCONFIGURATION = new Guid("{31934C11-8C40-431A-8B42-DBF1F60E3E37}");
		public static readonly Guid CATEGORYBOOKMARKS = new Guid("{CCDA6A14-315A-4904-AA5F-EE839A015900}");
		public static readonly Guid CATEGORYBREAKPOINTS = new Guid("{113CF851-0CC9-4E5A-8518-FA2D70D416C3}");
		public static readonly Guid CATEGORYBROWSEPROJECT = new Guid("{C749325B-0507-4623-BF51-E59F0BC98513}");
		public static readonly Guid CATEGORYBUILD = new Guid("{79CEEF68-0B64-4AC9-9387-9D5747EA8438}");
		public static readonly Guid CATEGORYCFC = new Guid("{982AF58E-1B8D-4B69-A7B0-390049C68C95}");
		public static readonly Guid CATEGORYDATASOURCES = new Guid("{92D7D046-86CB-4D27-A93C-2AE14617A7C1}");
		public static readonly Guid CATEGORYDEVICECOMMUNICATION = new Guid("{BAF87079-A6BE-48F6-87BD-4A537AB6AB45}");
		public static readonly Guid CATEGORYDEVICES = new Guid("{61ACA6D6-F298-47be-972E-99601E7E9410}");
		public static readonly Guid CATEGORYFBDLDIL = new Guid("{A6F88CE6-BC4A-4778-AD55-A4ED260DCCB3}");
		public static readonly Guid CATEGORYHELP = new Guid("{ab91ad5b-a221-457b-b0a7-04dec62342cb}");
		public static readonly Guid CATEGORYIMAGEPOOL = new Guid("{317EA45D-D8CE-44DC-9520-B2DB5EDDE4AD}");
		public static readonly Guid CATEGORYINSTALLATION = new Guid("{BFE1A18E-3AAB-4727-98ED-50125C63A284}");
		public static readonly Guid CATEGORYLIBRARYMANAGER = new Guid("{85D5F9E9-22C7-440C-A7F3-A3A9335222BB}");
		public static readonly Guid CATEGORYOBJECTS = new Guid("{3A1AB53E-67BA-4F84-A6CE-D78E79EFC4C6}");
		/// <summary>
		/// Holds the same value as GUIDONLINECOMMANDCATEGORY, since Guid parsing ignores case.
		/// Editing either one makes them unequal.
		/// </summary>
		public static readonly Guid CATEGORYONLINE = new Guid("{8ddbe3c7-2966-4ba9-a27b-7db46265241d}");
		public static readonly Guid CATEGORYPREFERENCES = new Guid("{DC79944D-3BBB-4F30-866E-443B7634C8D4}");
		public static readonly Guid CATEGORYPROJECTLOCALIZATION = new Guid("{AA1EABA0-B2A0-422F-B079-E4A965AEEB64}");
		public static readonly Guid CATEGORYRECIPECOMMANDS = new Guid("{9BF5BB35-0373-4910-9A26-AB97CB67422D}");
		public static readonly Guid CATEGORYREFACTORING = new Guid("{7B02B3DB-C74B-47D0-9F78-4510B839B841}");
		public static readonly Guid CATEGORYSFC = new Guid("{865AC1A7-4F53-483B-9F16-D3E3D7179C08}");
		public static readonly Guid CATEGORYSTATICANALYSIS = new Guid("{A8F489B6-40A2-46C5-8ED4-971E50982C84}");
		public static readonly Guid CATEGORYVIEW = new Guid("{CE53C265-08C9-4B41-9D2F-39E5C390CE4D}");
		public static readonly Guid CATEGORYVISUALIZATION = new Guid("{C61D387C-0CC1-4055-9FE4-128C9B356F82}");
		public static readonly Guid CATEGORYVISUALMANAGER = new Guid("{90D300D7-BB00-436F-BDBF-2930229EB3C3}");
		public static readonly Guid CATEGORYWINDOW = new Guid("{F3F8D230-1B51-4F1E-8F68-8364777B508A}");

		#endregion

		#region GM Commands

		/// <summary>
		/// Commands of GM Programmer itself
		/// </summary>
		public static readonly Guid COMMANDGMADDDEVICE = new Guid("{9BC40226-8B83-41A6-BA95-A62D780AF392}");
		public static readonly Guid COMMANDGMDEVICEMANAGEMENT = new Guid("{E9A88AD1-D601-4436-BF7F-B89530FC57EC}");
		public static readonly Guid COMMANDGMPLUGDEVICE = new Guid("{A5D36C3E-A645-4C32-B41F-CF32EF679774}");
		public static readonly Guid COMMANDGMUNITMANAGEMENT = new Guid("{3B0538F4-8338-4260-934A-E2441FF8FA49}");
		/// <summary>
		/// Copies the field above at class initialization. Static initializers run in textual
		/// order, so moving this line above COMMANDGMUNITMANAGEMENT would copy Guid.Empty.
		/// </summary>
		public static readonly Guid GUIDGMUNITMANAGECOMMAND = COMMANDGMUNITMANAGEMENT;
		public static readonly Guid COMMANDINTRODUCTIONGUIDE = new Guid("{C6ABA7A5-DDBE-4997-A191-20A8A087FDAB}");
		public static readonly Guid GUIDSCANNETWORKCOMMAND = new Guid("{301DE445-6715-4798-891B-109E8A6220D7}");
		public static readonly Guid GUIDVERSIONUPCOMMAND = new Guid("{C9FB245E-D182-44B1-B25E-D40E8805EE44}");
		public static readonly Guid GUIDVERSIONINFOCOMMAND = new Guid("{FC84880E-F2E2-48B2-8A9A-D6CAB307A738}");

		#endregion

		#region Standard Commands

		/// <summary>
		/// Standard commands that GM runs or customizes
		/// </summary>
		public static readonly Guid GUIDFILENEWCOMMAND = new Guid("{A6BB5909-1DE5-47D7-A74D-1C8C2CB96C7A}");
		public static readonly Guid GUIDFILEOPENCOMMAND = new Guid("{9D09E965-6254-46fd-9C21-B27FD2E97B52}");
		public static readonly Guid GUIDFILESAVEASCOMMAND = new Guid("{D837C466-1B18-4125-9877-5E9EAA6FA4B8}");
		public static readonly Guid GUIDFILEPICKLISTCOMMAND = new Guid("{2B698FDD-FFC0-42DA-8244-6A98365F51F5}");
		public static readonly Guid GUIDSOURCEUPLOADCOMMAND = new Guid("{54AB1E25-D6EB-46A6-912A-19DF9796DC61}");
		public static readonly Guid GUIDVIEWSTARTPAGECOMMAND = new Guid("{29A15F7F-664E-4567-B5E7-CC9A313F0A45}");
		public static readonly Guid GUIDPROJECTENVIRONMENT = new Guid("{B7F26EF5-A437-47CF-BE56-266FDD209A86}");
		public static readonly Guid GUIDSETACTIVEPATHCOMMAND = new Guid("{C95339AE-B41F-45C2-B735-15C7B1982940}");
		public static readonly Guid GUIDEDITCUTCOMMAND = new Guid("{AF37C973-ED04-483F-9843-35070FB39470}");
		public static readonly Guid GUIDEDITCOPYCOMMAND = new Guid("{D52D5E39-7A8C-42AF-BF80-158ACCDAFC44}");
		public static readonly Guid GUIDEDITPASTECOMMAND = new Guid("{962F7DA9-D65B-43D9-909A-4E7C748C4A3A}");
		public static readonly Guid GUIDEDITDELETECOMMAND = new Guid("{81CF712F-3974-4433-9A54-167DFF2C94BB}");
		public static readonly Guid GUIDEDITOBJECTCOMMAND = new Guid("{D8843B55-791D-4CDA-9277-498CBDD24173}");
		public static readonly Guid GUIDPROPERTIESCOMMAND = new Guid("{52679667-9219-4FA0-BC96-E1FA0BF437CA}");
		public static readonly Guid GUIDREFACTORRENAMECOMMAND = new Guid("{A816F58D-0385-4184-AA1F-4C14392C8824}");
		public static readonly Guid GUIDADDFOLDERCOMMAND = new Guid("{5675A6FD-04F4-43D0-9483-8B980E37A28C}");
		public static readonly Guid GUIDADDOBJECTLISTCOMMAND = new Guid("{33BBFA6B-93B2-4336-AF3C-6AE6E328ED95}");
		public static readonly Guid GUIDADDVICECOMMAND = new Guid("{6AF56278-A041-4D90-B431-3DDD137FD9A9}");
		public static readonly Guid GUIDCLEARLISTCOMMAND = new Guid("{7DE5F7BA-C631-4289-B452-8E7181440A6B}");
		public static readonly Guid GUIDVIEWDEVICESCOMMAND = new Guid("{BB84F6F0-CA28-4F90-924A-83D034B9DB79}");
		public static readonly Guid GUIDDEVICESCANNERCOMMAND = new Guid("{8132A088-3905-4F28-ACDB-836621827CEB}");
		public static readonly Guid GUIDSIMPLEMAPPINGEDITORCOMMAND = new Guid("{CE60CDD7-DA8F-4EC4-99E7-1186A1679776}");
		public static readonly Guid GUIDSWITCHSIMULATIONMODEACTIVEAPPLICATION = new Guid("{10CEAF82-D304-40A0-86B6-B60FE55188DE}");
		public static readonly Guid GUIDSINGLECYCLEACTIVEAPPLICATIONCOMMAND = new Guid("{27782F7C-2472-4322-BBE2-F51B35E40AA0}");
		public static readonly Guid GUIDINFORMATIONMODELREPOSITORYCOMMAND = new Guid("{2AACEA2E-7DEB-4B37-9CEA-D5C16DE424EA}");
		public static readonly Guid GUIDONLINECONFIGMODECOMMAND = new Guid("{1D8376D3-C79E-4AB7-9194-B50DBAF8CF4E}");
		public static readonly Guid GUIDINSERTCUSTOMBOX0 = new Guid("{4587959C-80F3-4C50-817E-AB8FEACA1B97}");
		public static readonly Guid SHOWSECURITYSCREENCOMMAND = new Guid("{E8CD54A2-6F52-425A-AA8D-A4DFD42C6303}");
		public static readonly Guid CUSTOMIZECOMMAND = new Guid("{3364ABB5-00ED-4E38-8F09-4F22F221DB2E}");
		public static readonly Guid COMMANDADDSOFTMOTIONCIA402AXIS = new Guid("{45F4B514-B6A0-4685-8F1B-A3780CD0C956}");
		public static readonly Guid COMMANDADDLIBMAN = new Guid("{0BC13A2A-D471-451D-A1CA-D0537D7C279D}");

		#endregion

		#region Hidden Commands

		/// <summary>
		/// Standard commands hidden by the menu customization
		/// </summary>
		public static readonly Guid COMMANDACKNOWLEDGEDIAGNOSIS = new Guid("{DD32AA4B-2BE5-449A-AEE5-A480B702A017}");
		public static readonly Guid COMMANDACKNOWLEDGEDIAGNOSISSUBTREE = new Guid("{1A26694F-07E6-4E6C-B1C8-D898C36EA4C0}");
		public static readonly Guid COMMANDACTIVEKEYBOARD = new Guid("{D62ED595-1D82-4BA7-B5A7-59B17627D522}");
		public static readonly Guid COMMANDADDAVARIABLE = new Guid("{59BA02A1-5512-424C-B09C-5DCB7F30B45A}");
		public static readonly Guid COMMANDAUTOMATIONALLIANCEHOMEPAGE = new Guid("{3A22C432-C1D5-42D6-BA3C-770A29F9690F}");
		public static readonly Guid COMMANDBROWSECROSSREFERENCESINCLASSICVIEW = new Guid("{0F7791F8-01D1-440C-93BC-90A9B73B8456}");
		public static readonly Guid COMMANDCFCVIEWLANGUAGEMODEL = new Guid("{F6D6AC20-C85F-467D-9C88-6E4C9FEC3E86}");
		public static readonly Guid COMMANDCHECKALLAPPLICATIONOBJECTS = new Guid("{E2D10478-8629-497E-87EE-1C75F4B6A435}");
		public static readonly Guid COMMANDCHECKLIBRARYCOMPATIBILITY = new Guid("{D2EA590B-74E3-4B9D-A995-D1EC8D9CD999}");
		public static readonly Guid COMMANDCHOOSEACTIVEAPPLICATION = new Guid("{296AC163-586C-48A9-B808-5228F5410B43}");
		public static readonly Guid COMMANDCLASSICCROSSREFERENCELIST = new Guid("{4465EF0D-2B90-4963-BFF8-ADD5EDB5C3A0}");
		public static readonly Guid COMMANDCLEARALLBOOKMARKS = new Guid("{2A6F57DE-673D-4C51-BD96-4C5D27983F52}");
		public static readonly Guid COMMANDCLOSEALLEDITORSOFINACTIVEAPPLICATIONS = new Guid("{013639A0-49B0-4270-BF6F-933FDA6101EA}");
		public static readonly Guid COMMANDCODESYSHOMEPAGE = new Guid("{CC1B7EB8-5922-4B46-901E-C32E6D2EBCA1}");
		public static readonly Guid COMMANDCONNECTTO = new Guid("{397C1A37-CD41-4548-BAF0-6E3CC2CEB9B0}");
		public static readonly Guid COMMANDCREATEBOOTAPPLICATION = new Guid("{D7BBD04C-0ABB-419E-BF80-5714448A4359}");
		public static readonly Guid COMMANDDISCONNECTFROM = new Guid("{D8254980-62FF-4220-90FE-6849937C8076}");
		public static readonly Guid COMMANDDOWNLOADMISSINGDEVICEDESCRIPTION = new Guid("{97177B10-A567-4891-BA52-DFB02E36C6CA}");
		public static readonly Guid COMMANDEDITOBJECTWITH = new Guid("{31275558-93E9-4B1C-A853-D8E90016A4D3}");
		public static readonly Guid COMMANDEXPORTDEVICE = new Guid("{0F1E1FCD-D4D3-4806-B606-F56D0584D1E6}");
		public static readonly Guid COMMANDFILEDOWNLOAD = new Guid("{587D7B0A-D7F3-4DD2-9580-AF9676D27FFC}");
		public static readonly Guid COMMANDFILEUPLOAD = new Guid("{643659ED-CD76-46FB-9FE5-73B737848AEC}");
		public static readonly Guid COMMANDGENERATEDISASSEMBLYFILE = new Guid("{70EF4E7A-4BB3-4936-92E6-5107E66F7823}");
		public static readonly Guid COMMANDGENERATEETHERCATXML = new Guid("{57B21842-EF93-452D-95B7-4795DC2F27CF}");
		public static readonly Guid COMMANDGENERATEHEXFILE = new Guid("{614C79CE-D758-4051-B3BE-4A404CE0359B}");
		public static readonly Guid COMMANDGENERATERUNTIMESYSTEMFILES = new Guid("{2E1917FD-AA48-456C-8E97-8E98CA072D51}");
		public static readonly Guid COMMANDIMPORT = new Guid("{469F8632-FC47-46E7-82D7-39E8ECAF2363}");
		public static readonly Guid COMMANDIMPORTANDEXPORTOPTIONS = new Guid("{0D82DD3B-7DA9-4BD6-9EF3-867A47B308DC}");
		public static readonly Guid COMMANDINSERTCONVERSIONOPERATOR = new Guid("{E3821ECB-4C63-45EE-B160-7F2B730F21D6}");
		public static readonly Guid COMMANDINSERTCTDBOX = new Guid("{E0B0194E-AEC8-4490-98C7-97FDA3B5E92E}");
		public static readonly Guid COMMANDINSERTCTUBOX = new Guid("{38074312-7EFE-419C-8777-B5D62B8C9471}");
		public static readonly Guid COMMANDINSERTCTUDBOX = new Guid("{4C1294AC-4BFE-4C46-803E-3CA8599B7265}");
		public static readonly Guid COMMANDINSERTDEVICE = new Guid("{58D7413B-82D6-4266-8B10-D6298C2CDD8A}");
		public static readonly Guid COMMANDINSERTDIVBOX = new Guid("{9AB53CF9-49B1-44C2-A522-347FC66F6E1A}");
		public static readonly Guid COMMANDINSERTEQBOX = new Guid("{F9DF9B99-94B3-4861-9216-FA52DFFF9367}");
		public static readonly Guid COMMANDINSERTFTRIGBOX = new Guid("{CC3E50BE-33D8-4143-B479-B075AA0D47EF}");
		public static readonly Guid COMMANDINSERTGEBOX = new Guid("{6536B60B-AC7F-4377-A6A0-0B1104442488}");
		public static readonly Guid COMMANDINSERTGTBOX = new Guid("{C99CCFD7-BAB6-48ED-A81B-739046E21181}");
		public static readonly Guid COMMANDINSERTLEBOX = new Guid("{213F6097-12F9-4BE6-98AA-7FE568C90962}");
		public static readonly Guid COMMANDINSERTLTBOX = new Guid("{3C63CFF4-0CC7-4697-97DF-7EA3F3B06446}");
		public static readonly Guid COMMANDINSERTMULBOX = new Guid("{B9342656-35B2-49DC-A037-5903514BD6C2}");
		public static readonly Guid COMMANDINSERTNEBOX = new Guid("{42931484-3BDE-422E-B582-5062804D1793}");
		public static readonly Guid COMMANDINSERTRSBOX = new Guid("{FF46322C-3110-449C-8A8D-FFAA7E83FDF2}");
		public static readonly Guid COMMANDINSERTRTRIGBOX = new Guid("{1E65D942-A04F-44CB-A691-C66B51D53340}");
		public static readonly Guid COMMANDINSERTSRBOX = new Guid("{0357CEAA-2017-4356-B35A-77EE1CAEAF08}");
		public static readonly Guid COMMANDINSERTSTEP = new Guid("{77FC5166-F819-4BAC-9DAD-EB4A34A275EB}");
		public static readonly Guid COMMANDINSERTSTEPAFTER = new Guid("{2DF64E9D-3AA2-4111-93E6-8B9D0DF27571}");
		public static readonly Guid COMMANDINSERTSUBBOX = new Guid("{0262C04B-1095-484B-948C-8439428E0B6B}");
		public static readonly Guid COMMANDINSERTTOFBOX = new Guid("{7DF37FC1-EC8D-44D5-8AF6-F58D14BC2632}");
		public static readonly Guid COMMANDINSERTTONBOX = new Guid("{FB7EE66C-5B9F-49F4-94C8-B5EDA14B08D8}");
		public static readonly Guid COMMANDINSERTTPBOX = new Guid("{43D156F7-5A50-410E-99EB-7085C1EBC8F3}");
		public static readonly Guid COMMANDINSERTTRANSITION = new Guid("{1A130D73-1470-414F-9DFB-22DAC47EFBAA}");
		public static readonly Guid COMMANDINSERTTRANSITIONAFTER = new Guid("{3A30EE41-AF99-4A5A-ABA2-6A9EC4E1E47D}");
		public static readonly Guid COMMANDLOCALIZEPROJECT = new Guid("{E6E28263-4DCA-4F7E-8180-6C703203AB25}");
		public static readonly Guid COMMANDMANUAL = new Guid("{7C8C3146-096D-40BF-94F8-B50D2F9CCA98}");
		public static readonly Guid COMMANDMULTIPLEDOWNLOAD = new Guid("{5503E142-BFB8-4C65-BF0D-3A910B4EAF69}");
		public static readonly Guid COMMANDNEWDATABREAKPOINT = new Guid("{6DBCCD77-0F68-452A-86E6-DFF74FF4E3BE}");
		public static readonly Guid COMMANDNEXTBOOKMARK = new Guid("{9C813827-DEAA-4C8A-A587-6737B3D89F1B}");
		public static readonly Guid COMMANDNEXTLEVEL = new Guid("{C3734281-F2DA-43BD-A083-5E88B2D58638}");
		public static readonly Guid COMMANDOBJECTADD = new Guid("{5832599F-6375-4C49-8022-E50417EFCFE3}");
		public static readonly Guid COMMANDONLINECHANGEMEMORYRESERVESETTINGS = new Guid("{F1F6FB3E-3FDB-4129-8D5F-6BC5BD628F9B}");
		public static readonly Guid COMMANDONLINECHANGESELECTEDAPPLICATION = new Guid("{7DAFD056-DB34-4B44-B199-7B1EC5A6C42C}");
		public static readonly Guid COMMANDOPENLOGPAGE = new Guid("{98AC219E-CE7D-4F56-A277-B0B07EFF4A47}");
		public static readonly Guid COMMANDPACKAGEMANAGER = new Guid("{BB74133D-1C53-43E4-965F-FB94291DA8D2}");
		public static readonly Guid COMMANDPLUGDEVICE = new Guid("{B3DA75F2-530F-4753-BF65-DCAD60619DFD}");
		public static readonly Guid COMMANDPREVIOUSBOOKMARK = new Guid("{A4A05BEF-7DEF-49E8-92BC-04C142FC7DE5}");
		public static readonly Guid COMMANDREADPLCPARAMETERFILETOCONFIGURATION = new Guid("{1C1877AF-EAB8-4845-96EE-B37FB4F2D9B5}");
		public static readonly Guid COMMANDRELEASEFORCELIST = new Guid("{9B34BA59-CC70-4254-9286-6B47D7AF0C10}");
		public static readonly Guid COMMANDREMOVEAPPLICATIONFROMDEVICE = new Guid("{2AA025D0-378E-4668-966F-189495D18004}");
		public static readonly Guid COMMANDREMOVEAPPLICATIONSFROMDEVICE = new Guid("{2AD67594-8D25-4C3C-8127-A5B58FC1164D}");
		public static readonly Guid COMMANDREMOVEVARIABLES = new Guid("{63E011C2-60A0-4DCD-A1CE-ADA9E2E47C1A}");
		public static readonly Guid COMMANDSHOWALLCOMMANDS = new Guid("{69A4F97C-9431-45BE-915F-152D6AAB9E29}");
		public static readonly Guid COMMANDSIMULATION = new Guid("{CB6B70BF-008E-4D57-B9A6-D6172E96DDA2}");
		public static readonly Guid COMMANDSOURCEDOWNLOAD = new Guid("{0A7A1AB5-7BD4-4ADE-AB04-68F15796F704}");
		public static readonly Guid COMMANDSTOPEXECUTIONONHANDLEDEXCEPTIONS = new Guid("{6AC4A57E-213C-4F1E-9526-774D6717287A}");
		public static readonly Guid COMMANDTRUSTCERTIFICATE = new Guid("{ADC24F61-1F34-4CC9-9144-61D27F32EF4A}");
		public static readonly Guid COMMANDUNFORCEANDKEEPALLSELECTEDVALUES = new Guid("{08906378-9DF3-49AD-B465-B83B6F18E704}");
		public static readonly Guid COMMANDUNFORCEANDRESTOREALLSELECTEDVALUES = new Guid("{02F1B23E-EB8D-4E70-92F8-F5EC9AD4EB5F}");
		public static readonly Guid COMMANDUPDATEDEVICE = new Guid("{7F164DAA-E66F-497D-AE84-C12B65AEFF6F}");
		public static readonly Guid COMMANDUPDATEREFERENCEDPINS = new Guid("{4D40D949-0E82-4B26-806B-1FEEF0DA97CF}");
		public static readonly Guid COMMANDUPDATESYMBOLCONFIGURATION = new Guid("{C35D4532-101A-4919-9291-172BE63615B9}");
		public static readonly Guid COMMANDVIEWLANGUAGEMODEL = new Guid("{70B41876-7CFE-412D-910C-B16C01FB0D16}");
		public static readonly Guid COMMANDWINK = new Guid("{840F9607-B6D5-428F-8423-296A695781DD}");

		#endregion

		#region Services

		/// <summary>
		/// Services
		/// </summary>
		public static readonly Guid GUIDSELECTDEVICESERVICE = new Guid("{F1E632F2-0673-433D-898D-82A0728008EB}");
		public static readonly Guid GUIDONLINEUIMANAGER = new Guid("{BF42A47F-F4E2-465C-8277-D9E3978550BC}");
		public static readonly Guid GUIDLOGINSERVICEWRAPPER = new Guid("{560CFF22-3AAB-4707-853D-91B6D702C666}");
		public static readonly Guid GUIDPICKLISTSERVICE = new Guid("{EDA9D1D2-2BAF-40C9-B325-3327731BE93F}");
		public static readonly Guid GUIDAUTODECLARESERVICE = new Guid("{DF1ED1C8-3826-4BCB-B4F6-7297C087EE73}");
		public static readonly Guid GUIDREFACTORINGSERVICE = new Guid("{D9B0CE94-B714-4B47-AB35-E056C3C8D82D}");
		public static readonly Guid GUIDONLINEHELPSERVICE = new Guid("{3F8AA5A4-C0A2-4E9D-9805-2BC4468994F0}");
		public static readonly Guid GUIDINPUTASSISTANTSERVICE = new Guid("{d2f02edb-8505-46aa-a9fa-c12b12910f74}");
		public static readonly Guid GUIDSERVICEPROVIDER = new Guid("{CA47A631-B2AB-45BF-9FB4-A83D83BF24AD}");
		public static readonly Guid GUIDSOFTMOTIONOPTIONEDITOR = new Guid("{36DF372E-2A19-48D3-A58D-158EC1FA9201}");
		public static readonly Guid GUIDBINARYARCHIVEREADER = new Guid("{FC219EFA-AD09-425e-9F61-DD7D291245D0}");
		public static readonly Guid GUIDDEVICEREPOSITORYCONTROL = new Guid("{44A69FDB-155B-40F1-A6E5-96A3EBE8B3F5}");
		public static readonly Guid GUIDPLCFILTER = new Guid("{2D72B7AE-0303-4E15-A024-3D4C4224FDD5}");

		#endregion

		#region Input Assistant

		/// <summary>
		/// Input assistant categories
		/// </summary>
		public static readonly Guid GUIDVARIABLESINPUTASSISTANTCATEGORY = new Guid("{f769cd81-01ce-4a23-b68f-9da743f87fd5}");
		public static readonly Guid GUIDPOUSINPUTASSISTANTCATEGORY = new Guid("{46E96E7C-56BE-4ECB-8506-2A6EBC34A8C8}");
		public static readonly Guid GUIDLIBRARYFUNCTIONBLOCKSINPUTASSISTANTCATEGORY = new Guid("{DDAC10C5-897B-423F-9FC9-54B4F1CF149B}");
		public static readonly Guid GUIDLIBRARYFUNCTIONSINPUTASSISTANTCATEGORY = new Guid("{C11770F9-65E4-4DB9-B13E-AC701BC21762}");

		#endregion

		#region Objects

		/// <summary>
		/// Object types, object factories and factory namespaces
		/// </summary>
		public static readonly Guid GUIDAPPLICATIONOBJECT = new Guid("{FE634E0E-A750-47F9-BAD8-5D8CB59BBB7A}");
		public static readonly Guid GUIDGVLOBJECT = new Guid("{8DAFC689-6BD5-45A6-9C86-64DE3CBC9D22}");
		public static readonly Guid GUIDPOUOBJECT = new Guid("{6f9dac99-8de1-4efc-8465-68ac443b7d08}");
		public static readonly Guid GUIDTASKOBJECT = new Guid("{98a2708a-9b18-4f31-82ed-a1465b24fa2d}");
		public static readonly Guid GUIDTASKCONFIGOBJECT = new Guid("{ae1de277-a207-4a28-9efb-456c06bd52f3}");
		public static readonly Guid GUIDTRACEOBJECT = new Guid("{80033902-E436-44EB-902C-86496369FB94}");
		public static readonly Guid GUIDLIBMANOBJECT = new Guid("{1335C5B4-2A06-48DD-935D-87C64A9A4D2F}");
		public static readonly Guid GUIDDEVICEOBJECTFACTORY = new Guid("{84d12aa5-3225-473b-9df6-18af40889bdf}");
		public static readonly Guid GUIDFOLDEROBJECTFACTORY = new Guid("{E854371F-68E0-40D0-AF02-2E77833A2865}");
		public static readonly Guid GUIDTASKOBJECTFACTORY = new Guid("{30A87014-29D3-4B91-A797-30F2B3AA8D06}");
		public static readonly Guid GUIDTASKCONFIGOBJECTFACTORY = new Guid("{8E12AEF1-0406-4D88-86E7-079E3842A5C5}");
		public static readonly Guid GUIDSTIMPLEMENTATIONOBJECTFACTORY = new Guid("{3b83b776-fb25-43b8-99f2-3c507c9143fc}");
		public static readonly Guid GUIDILIMPLEMENTATIONOBJECTFACTORY = new Guid("{BFC9F9C0-CB00-4FB8-8AA5-23E897104363}");
		public static readonly Guid GUIDLDIMPLEMENTATIONOBJECTFACTORY = new Guid("{7E9F214E-7C2B-4EA3-9911-D0D87EC79909}");
		public static readonly Guid GUIDESIDESCRIPTIONCONVERTERFACTORY = new Guid("{361E1C61-4C44-4CCD-931D-39FD47551B5F}");
		public static readonly Guid GUIDEDSDESCRIPTIONCONVERTERFACTORY = new Guid("{A0C4A377-CACE-4C29-8115-8C22C33D5F73}");
		public static readonly Guid TASKOBJECTFACTORYNAMESPACE = new Guid("{54DF9C29-EFC7-4D23-9806-D933E058BE1E}");
		public static readonly Guid GMTASKOBJECTFACTORYNAMESPACE = new Guid("{8F495FBC-6E97-46A8-8B57-E3BA64AC4EEA}");

		#endregion

		#region CFC

		/// <summary>
		/// CFC elements
		/// </summary>
		public static readonly Guid GUIDCFCBOXELEMENT = new Guid("{E153A05E-3E83-4D94-B8BE-AF0CC76A8EAE}");
		public static readonly Guid GUIDCFCINPUTELEMENT = new Guid("{6258435A-2422-4D70-81CB-08D03315757B}");
		public static readonly Guid GUIDCFCOUTPUTELEMENT = new Guid("{AE1221AE-3B03-4D0E-BA6D-C446AD660F3A}");
		public static readonly Guid GUIDCFCINPUTPIN = new Guid("{317704E0-577C-400A-BA8B-9D1E7C431F7F}");
		public static readonly Guid GUIDCFCOUTPUTPIN = new Guid("{185AE1BF-1C89-4A19-994C-628A00702144}");
		public static readonly Guid GUIDCFCINOUTPUTPIN = new Guid("{D660AA77-BAFA-4B70-8631-D270C9905264}");
		public static readonly Guid GUIDCFCCONNECTION = new Guid("{0A5232AF-5118-4B35-A119-CE2D845CEA22}");
		public static readonly Guid GUIDCFCTEXT = new Guid("{48686B92-FA66-4E2D-BBF2-0D2031BBDDD0}");

		#endregion

		#region Views

		/// <summary>
		/// Views, editors and status fields
		/// </summary>
		public static readonly Guid GUIDDEVICENAVIGATORFACTORY = new Guid("{D9B2B2CC-EA99-4c3b-AA42-1E5C49E65B84}");
		public static readonly Guid GUIDPOUSNAVIGATORFACTORY = new Guid("{F9614F1F-9AC4-469E-BC5C-4927D7A97757}");
		public static readonly Guid GMFACTORYSECURITYSCREEN = new Guid("{7547D5C0-F9D0-49CE-858B-AFBAD7C56A1F}");
		public static readonly Guid GUIDPROJECTINFOEDITORFACTORY = new Guid("{491EB160-8D6E-4A93-ABE6-4F06198F833A}");
		public static readonly Guid GUIDTASKEDITORFACTORY = new Guid("{C53E9C20-C8D2-43F5-964C-9C82D6160713}");
		public static readonly Guid GUIDTASKEDITOR = new Guid("{2C152AF4-CF03-4DDC-B186-5E7F18E3AD3D}");
		public static readonly Guid GUIDSTATUSFIELD = new Guid("{7F529261-8933-454F-83FC-F9C1DC17E13A}");

		#endregion

		#region Version Selection

		/// <summary>
		/// Version selection control providers of the project conversion
		/// </summary>
		public static readonly Guid REBRANDEDLIBVERSIONSELECTIONCONTROLPROVIDER = new Guid("{A2AE47D0-BC04-4661-B59A-0A4B99AA7E09}");
		public static readonly Guid DEVICEOBJECTVERSIONSELECTION = new Guid("{25BC3124-59E1-45BC-8128-C04A35D368E1}");
		public static readonly Guid LIBMANEDITORVERSIONSELECTION = new Guid("{3D0ADCFF-277B-4901-9FF5-4237AFD82883}");

		#endregion

		#region Refactoring

		/// <summary>
		/// Refactoring context and operation
		/// </summary>
		public static readonly Guid GUIDNAVIGATOR = new Guid("{363C0624-24E6-4729-A299-81BAFC683680}");
		public static readonly Guid GUIDONRENAMINGOBJECTS = new Guid("{83809CF8-1550-4DA9-92DA-23D7470561F7}");

		#endregion

		#region States

		/// <summary>
		/// Fixed object and stored dialog states
		/// </summary>
		public static readonly Guid GUIDWORKSPACEOBJECT = new Guid("{9C90D436-9CA9-4C05-A1D4-9B852D55A3B1}");
		public static readonly Guid STATEGUID = new Guid("{1973A302-685A-472D-B787-E36A4C46EFE3}");
		public static readonly Guid GUIDRESTORESTATEOPENFILE = new Guid("{59B51CAC-EF05-4152-AB23-8911163BF4BD}");

		#endregion

		#region Options

		/// <summary>
		/// Option editors whose page is not shown; each entry is a type Guid in "D" format.
		/// </summary>
		public static readonly string[] OPTIONBLACKLIST = { GUIDSOFTMOTIONOPTIONEDITOR.ToString() };

		#endregion
	}
}
