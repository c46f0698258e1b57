/*
 * Builds one function block in the language model that stands for a visualization or a dialog,
 * declares its variables and fills its methods and properties with generated statements. The
 * constructor derives the usage type, creates either a visualization or a dialog block, and adds
 * compile attributes chosen by compiler version flags. GenerateInputDeclaration declares the
 * interface variables and their messages, and Generate then emits either the full code or error
 * code; both finish by adding the block to the language model. GenerateCode runs the main
 * sequence: complex element data, declarations, access rights, init and update code, client
 * animation inserts, then paint, input and the accessor methods. The steps share the fields
 * _visuFb, _variables, _varNamesHelper and _localUserGroupIds, so later steps depend on earlier
 * ones having set them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.LibraryManagerObject;
using _3S.ElreVia.VisualElem;
using _3S.ElreVia.VisualObject.CodeGeneration.VariousFb;

namespace _3S.ElreVia.VisualObject.CodeGeneration {
	/// <summary>
	/// Manages the code generation for visualization
	/// </summary>
	internal partial class CodeGenerationVisu {
		/// <summary>
		/// Supplies the visual object, the language model helpers, the interface info and the
		/// option flags that every generation step reads.
		/// </summary>
		readonly CodeGenContext _context;
		/// <summary>
		/// Handed on to the FindDynamicInstancesVisitor built in GenerateCode.
		/// </summary>
		readonly CodeGenerationInputs _inputsGeneration;
		/// <summary>
		/// Receives every declaration, attribute, interface and method body. The constructor
		/// creates it as either a visualization block or a dialog block, depending on _usage.
		/// </summary>
		readonly FunctionBlock _visuFb;
		/// <summary>
		/// Set together with _bDialogIsOpaque by one DeriveUsageType call. It decides the block
		/// template, the dialogvisualization attribute and whether the dialog methods are
		/// generated.
		/// </summary>
		readonly VisualUsageType _usage;
		readonly bool _bDialogIsOpaque;
		readonly ElementInstanceNameHelper _instanceNameHelp;
		/// <summary>
		/// Filled at the start of GenerateCode and queried again near its end for the variables
		/// used by complex elements.
		/// </summary>
		readonly ComplexElementInitialization _complexElemInit = new ComplexElementInitialization();
		/// <summary>
		/// GenerateInputDeclaration passes it every interface variable name, so that names
		/// generated later can take that into account.
		/// </summary>
		UniqueVarNameHelper _varNamesHelper = new UniqueVarNameHelper();
		GeneratedVisuFbVariables _variables = new GeneratedVisuFbVariables();
		readonly List<ElementInstanceUserName> _elemUserName = new List<ElementInstanceUserName>();
		/// <summary>
		/// Created anew in GenerateCode just before the hotkey check. The check calls GetId on it,
		/// so the check needs it to be set first.
		/// </summary>
		private UserGroupLocalIds _localUserGroupIds;
		
		#region constructor / destructor
		#region constructor
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="context">Code generation context</param>
		/// <param name="inputsGeneration">Inputs code generation</param>
		internal CodeGenerationVisu(CodeGenContext context, CodeGenerationInputs inputsGeneration) {
			// Both arguments are checked before anything is stored, because the constructor
			// dereferences context straight away.
			if(context == null) {
				throw new ArgumentNullException("context");
			}
			if(inputsGeneration == null) {
				throw new ArgumentNullException("inputsGeneration");
			}
			_context = context;
			_inputsGeneration = inputsGeneration;
			_instanceNameHelp = _context.InstanceNameHelper;
			VisualObject visuObj = _context.VisualObject;
			// DeriveUsageType also writes _bDialogIsOpaque through its out parameter, so the
			// readonly field can only be set here.
			_usage = Utilities.DeriveUsageType(visuObj.MetaObject, out _bDialogIsOpaque);
			string visuTypename = Common.GetVisuTypename(visuObj.MetaObject.Name);
			// Only VisualUsageType.Visualization gets the plain visualization block. Every other
			// usage type gets the dialog block. Both calls pass the object GUID twice, and only
			// the visualization call passes an extra false.
			if(_usage == VisualUsageType.Visualization) {
				_visuFb = FunctionBlockTemplates.CreateVisuFb(context.LMHelp.Builder, 
					visuTypename, 
					visuObj.LanguageModelEntries.VisuFbDescription,
					visuObj.MetaObject.ObjectGuid, visuObj.MetaObject.ObjectGuid, _context.MajorLanguageModelVersion, false);
			}
			else {
				_visuFb = FunctionBlockTemplates.CreateVisuDialogFb(context.LMHelp.Builder, 
					visuTypename, 
					visuObj.LanguageModelEntries.VisuFbDescription,
					visuObj.MetaObject.ObjectGuid, visuObj.MetaObject.ObjectGuid, _context.MajorLanguageModelVersion);
			}
			// Runs last, because the attributes are attached to _visuFb and depend on _usage, both
			// of which are set just above.
			AddCompileAttributes();			
		}
		#endregion constructor


		/// <summary>
		/// Adds attributes in a fixed order. The hide attribute is added only when the interface
		/// info reports HasAttributeHide. The branches that depend on the compiler version use
		/// _visuFb without a null check, relying on the constructor having created it.
		/// </summary>
		void AddCompileAttributes() {
			if(_visuFb != null && _context.InterfaceInfo != null && _context.InterfaceInfo.HasAttributeHide) {
				_visuFb.AddAttribute(CompileAttributes.ATTRIBUTE_HIDE);
			}
			if(_context.VisualObject != null && _context.VisualObject.Interface != null) {
				FunctionBlockTemplates.AddVisualInterfaceAttributes(_visuFb, _context.VisualObject.Interface.Text);
			}
			if(CompilerVersions.GE_V35_6) {
				//A visu compiled with compiler 3.5.6.0 or higher must be compiled skipping the implemented interfaces check,
				//because there are no implementations for the interface methods and properties, but we need to implement them
				//to fulfill the interface.
				_visuFb.AddAttribute(CompileAttributes.ATTRIBUTE_SKIP_IMPLEMENTED_ITF_CHECK);
			}

			if (CompilerVersions.GE_V35_6) {
				//Always start explicit init/exit handling, as we need to run our init/exit independent from IL
				_visuFb.AddAttribute(CompileAttributes.ATTRIBUTE_EXPLICIT_INIT_EXIT_HANDLING, Constants.VisuGeneratedExplicitInitExitKeyCmpVerDependent);
			}

			// The dialogvisualization attribute goes to every usage except Visualization, and only
			// when the GE_V35_7 compiler flag holds.
			if (CompilerVersions.GE_V35_7 && _usage != VisualUsageType.Visualization) {
				_visuFb.AddAttribute("dialogvisualization");
			}
			if (CompilerVersions.GE_V35_9) {
				_visuFb.IgnoreLinkAlways = true; // We never want to show the "Update" button for the visu.
			}
		}
		#endregion constructor / destructor

		/// <summary>
		/// Declares each interface variable on the block and passes its name to the name helper. It
		/// then adds the declaration messages, adds the IntegratedVisuOnly attribute and puts the
		/// block into the language model. When InterfaceInfo is null, only the attribute and the
		/// language model step remain.
		/// </summary>
		internal void GenerateInputDeclaration(GlobalErrorChecks globalErrorChecks, IEnumerable<string> usedInputVariables) {
			Debug.Assert(globalErrorChecks != null, "globalErrorChecks != null");
			Debug.Assert(usedInputVariables != null, "usedInputVariables != null");

			if(_context.InterfaceInfo != null) {
				foreach(VarInfo varinfo in _context.InterfaceInfo.VariablesForInterfaceDeclaration) {
					_visuFb.DeclareVariable(varinfo);
					_varNamesHelper.InvalidateVarName(varinfo.name);
				}
				//must be generated in a separate loop, cause we need to fetch all interface
				//variables first, cause we add the messages in the local variable loop (reported as bug)
				foreach(IStatement statement in _context.InterfaceInfo.MessageStatements(_context.LMHelp)) {
					_visuFb.AddDeclarationMessage(statement);
				}
			}
			//Workaround for Compiler Bug #243763: If the function block doesn't declare anything, 
			//the code is missing for the declaration. 
			_visuFb.AddAttribute("IntegratedVisuOnly");
			// The block is added here with only its declarations. Generate adds it again once the
			// method bodies have been filled.
			_visuFb.AddToLanguageModel(LMBuilder, LMHelp.LanguageModel, _context.OmitUpToDateCheck);
		}

		/// <summary>
		/// When the global checks report no errors, the real code and the complex element code are
		/// generated. Otherwise only error code is generated. Either way the block is added to the
		/// language model with the same up-to-date option.
		/// </summary>
		internal void Generate(GlobalErrorChecks globalErrorChecks, IEnumerable<string> usedInputVariables) {
			Debug.Assert(globalErrorChecks != null, "globalErrorChecks != null");
			Debug.Assert(usedInputVariables != null, "usedInputVariables != null");

			if(globalErrorChecks.NoErrors) {
				GenerateCode(usedInputVariables);
				GenerateComplexElementsCode();
			}
			else {
				GenerateErrorCode(globalErrorChecks);
			}
			_visuFb.AddToLanguageModel(LMBuilder, LMHelp.LanguageModel, _context.OmitUpToDateCheck);
		}

		/// <summary>
		/// Fixed identifiers for loop indexes, temporaries and flags that appear inside the
		/// generated statements.
		/// </summary>
		const string LOOP_VAR = "_visu_localloop_element_index";
		const string LOOP_VAR2 = "_visu_localloop_element_index2";
		const string TEMP_POINT_VAR = "ptTemp";
		const string TEMP_BACKGROUND_FLAGS_VAR = "dwBgFlagsTemp";
		const string TEMP_BACKGROUND_VAR = "dwBgStructTemp";
		const string DEACTIVEPARENT_LOOK = "xParentVisuDeactive";
		const string ELEMENT_VISIBLE = "xElementVisible";
		const string VISUAL_ELEMENT_VISIBILITY = "visualElementVisibility";
		const string ANTIALIASING_INACTIVE = "xAntialiasingInactive";
		const string PAINT_WITH_BACKGROUND = "PaintWithBackground";

		/// <summary>
		/// The order of the calls matters. Declarations come before init and update. The insertion
		/// points captured during init and update are filled with client animation statements
		/// afterwards. The used access variables grow with the complex element variables just
		/// before the element info is generated.
		/// </summary>
		void GenerateCode(IEnumerable<string> usedInputVariables) {
			Debug.Assert(usedInputVariables != null, "usedInputVariables != null");
			
			//Collect complex elements to create code in these container visus for child elements
			_complexElemInit.Fill(_context);

			// Collects the dynamic instances found while the code is generated. Their declarations
			// are added further down, and only when GE_V35_14 holds.
			DynamicInstancesList_Base instancesGenerator = _context.ObjectFactory.CreateDynamicInstancesList(_context, _complexElemInit);
			VisuBlobInitInitialization blobHandlingCode = new VisuBlobInitInitialization(_context);
			ClientAnimationBuilder clientAnimation = null;
			// Without an overlay visu, clientAnimation stays null, is passed to the visitors as
			// null, and the client animation step at the end is skipped.
			if (Utilities.GenerateOverlayVisu) {
				// Object for handling client animation
				clientAnimation = new ClientAnimationBuilder(_context);
			}
			FindDynamicInstancesVisitor codeGenerator = new FindDynamicInstancesVisitor(_context, instancesGenerator, _inputsGeneration, _instanceNameHelp, clientAnimation);
			var UserDefInstNameGuidsToGenerate = new List<Guid>();
			
			CheckForElementUserDefInstanceName();

			//After check, some GUIDs can be add to the list
			NativeElementVisitor nativeElementVisitor = new NativeElementVisitor(clientAnimation);
			CreateDeclarations(codeGenerator, nativeElementVisitor, UserDefInstNameGuidsToGenerate, instancesGenerator);
			
			AddFunctionblockAttributes();
			
			// Shared by GenerateInit and GenerateGetUpdateRects, so both use the same frames count
			// array variable from _variables.
			FramesMaximalElementCounterHelp framesMaximalElementCounterHelp = new FramesMaximalElementCounterHelp(_variables.FramesCountArrayVar, _context.LMHelp);
			// Starts with the caller's input variables. Init and update receive this same list,
			// and the complex element variables are appended before GenerateElementInfo reads it.
			List<string> usedAccessVariables = new List<string>();
			usedAccessVariables.AddRange(usedInputVariables);

			// Must be created before CheckForHotkeysAndGroups, which resolves group names to ids
			// through it.
			_localUserGroupIds = new UserGroupLocalIds();
			//Check for hotkeys with access rights and the Group-Id
			List<GroupIdAndName> GroupIdAndName;
			bool bHotkeysWithAccessRights;
			bool bHotkeysExist = CheckForHotkeysAndGroups(out GroupIdAndName, out bHotkeysWithAccessRights);

			bool bVisuProfileGE_V35_6 = VisualizationProfileVersions.GE_V35_6;
			bool bAccessRightGenerated;
			// The IVisualisationAccessRights interface is added only when access-right code was
			// actually generated. The same flag then steers paint, client data and input handling.
			GenerateUserManagementAccess(out bAccessRightGenerated, bHotkeysExist, GroupIdAndName, bVisuProfileGE_V35_6);
			if (bAccessRightGenerated) {
				_visuFb.AddInterface(LMBuilder.CreateCompoAccessExpression(null, LMHelp.CreateVarExpr("VisuElems"), LMHelp.CreateVarExpr("IVisualisationAccessRights")));
			}
			if (VisualizationProfileVersions.GE_V35_16) {
				GenerateGetTabOrderIdArray();
			}
			GenerateGetClientData();
			GenerateAreAllElementsHidden();
			GenerateContainerVisuSizeAccess();
			// Because && short-circuits, GenerateIsAntialiasingInactiveIfNeeded runs only under
			// GE_V35_12. The antialiasing interface is added only when that call returns true.
			if (CompilerVersions.GE_V35_12 && GenerateIsAntialiasingInactiveIfNeeded()) {
				_visuFb.AddInterface(LMBuilder.CreateCompoAccessExpression(null, LMHelp.CreateVarExpr("VisuElems"), LMHelp.CreateVarExpr("IVisualisationAntialiasingSupport")));
			}
			// When the up-to-date check is omitted, the visual object version is written as a
			// checksum attribute instead.
			if (_context.OmitUpToDateCheck) {
				_visuFb.AddAttribute("uptodate_check_checksum", _context.VisualObjectVersion.ToString());
			}

			// Init and update each return an insertion point. GenerateClientAnimations later
			// places the animation statements there, even though those statements are only
			// complete after both steps have run.
			SequenceStatementInsertHelper beforeElemInit;
			GenerateInit(codeGenerator, nativeElementVisitor, usedAccessVariables, framesMaximalElementCounterHelp, blobHandlingCode, out beforeElemInit, clientAnimation);
			SequenceStatementInsertHelper beforeElemUpdate;
			GenerateUpdate(codeGenerator, nativeElementVisitor, usedAccessVariables, UserDefInstNameGuidsToGenerate, bAccessRightGenerated, out beforeElemUpdate, clientAnimation);

			if (clientAnimation != null) {
				GenerateClientAnimations(clientAnimation, instancesGenerator, beforeElemInit, beforeElemUpdate);
			}

			// Dynamic instance declarations are added only after init and update generation have
			// run, and only when the GE_V35_14 flag holds.
			if (CompilerVersions.GE_V35_14) {
				DeclareDynamicInstances(instancesGenerator);
				DeclareDynamicInstancesForElementUserDefInstanceName();
			}
			
			GenerateSetStaticState();
			
			GenerateGetSurroundingRect();

			GeneratePaint(bAccessRightGenerated);
			
			GenerateGetUpdateRects(framesMaximalElementCounterHelp);
			
			GenerateSetClientData(bAccessRightGenerated, bHotkeysWithAccessRights);
			
			GenerateHandleInput(bAccessRightGenerated);
			
			GenerateGetSize();
			
			// Complex element variables are appended only now, so init and update saw just the
			// input variables, while the element info sees both.
			usedAccessVariables.AddRange(_complexElemInit.GetUsedVariables(_context.VisualObject));
			GenerateElementInfo(usedAccessVariables);
			
			GenerateGetTranslator();
			
			GenerateGetArbitraryArrayHelp("GetElementArray", "IElemArray");
			
			GenerateGetArbitraryArrayHelp("GetElementIdArray", "ElemIdArray");
			
			GenerateSetVisuFlagsInternal();
			
			GenerateGetName();
			
			GenerateGetNamespace();

			GenerateReinit();
			
			GenerateGetInitializeVersion();

			GenerateExit();
			
			GenerateGetElementName();
			
			// The dialog accessors exist only for dialog usage types. Visualizations get none of
			// them.
			if(Utilities.IsDialogVisualization(_usage)) {
				GenerateDialogGetInterface();
				GenerateDialogSetInterface();
				GenerateDialogGetInterfaceSize();
				GenerateDialogGetInstance();
				GenerateDialogGetResult();
				GenerateDialogSetResult();
			}
		}

		/// <summary>
		/// Declares a static INT array with one slot per element that has a tab id in its
		/// declaration. The method body returns the array's address and writes the count to
		/// nElementCount. For example, three such elements give ARRAY[0..2] OF INT, initialised
		/// from the list, with a count of 3. With none, it gives ARRAY[0..0] OF INT with no initial
		/// value and a count of 0.
		/// </summary>
		void GenerateGetTabOrderIdArray() {
			Method tabIdArrayGeneratorMethod = _visuFb.GetMethod("GetTabOrderIdArray");
			Debug.Assert(tabIdArrayGeneratorMethod != null, "getSizeMethod != null");

			const string varNameTabOrderIdArray = "tabOrderIdArray";
			const string varNameElementCount = "nElementCount";

			int iVisuElementsWithTabIdInDeclaration;
			var elementIdInitList = Utilities.CreateTabOrderInitVals(_context.VisualObject.VisualElemList.Cast<IVisualElem>(), LMHelp, out iVisuElementsWithTabIdInDeclaration);
			VarInfo arrayTabIdDeclare;
			if (iVisuElementsWithTabIdInDeclaration > 0) {
				IArrayInitialization arrayInit = LMBuilder.CreateArrayInitialisation(null, elementIdInitList);
				// At least one dimension and result type not relevant, will be set later
				arrayTabIdDeclare = VarInfo.Create(varNameTabOrderIdArray, String.Format("ARRAY[0..{0}] OF INT",
																						 iVisuElementsWithTabIdInDeclaration - 1));
				arrayTabIdDeclare.InitValueExpr = arrayInit;
			}
			else {
				arrayTabIdDeclare = VarInfo.Create(varNameTabOrderIdArray, String.Format("ARRAY[0..0] OF INT"));
			}
			_visuFb.DeclareStaticVariable(arrayTabIdDeclare);

			ISequenceStatement2 getTabIdArraySequence = tabIdArrayGeneratorMethod.AssureImplementation(LMBuilder);

			getTabIdArraySequence.AddStatement(LMHelp.CreateAddressAssignStatment(LMHelp.CreateVarExpr("GetTabOrderIdArray"), LMHelp.CreateVarExpr(varNameTabOrderIdArray), false));
			getTabIdArraySequence.AddStatement(LMBuilder.CreateAssignmentStatement(null, LMHelp.CreateVarExpr(varNameElementCount), LMBuilder.CreateLiteralExpression(null, iVisuElementsWithTabIdInDeclaration)));
		}

		/// <summary>
		/// Recomputed from the meta object on every read. Nothing is cached.
		/// </summary>
		bool HasContainerVisuSizeAccess {
			get {
				return Utilities.DeriveGenerateContainerVisuSizeAccess(_context.VisualObject.MetaObject);
			}
		}

		/// <summary>
		/// Filled only when the block template actually has a GetClientData method. The body
		/// returns _pCurrentClientData.
		/// </summary>
		void GenerateGetClientData() {
			// This method is always correct. It also helps establish backwards compatibility. Access rights VisuFbGetClientData in previous versions (ElreVia 3.3 and 3.4)
			// "__getVisuFbGetClientData" may be evaluated from the up-to-date check if access rights are used and the up-to-date check is done in an assignment.
			const string VisuFct_GetClientData_Name = "GetClientData";
			Method getClientData = _visuFb.GetMethod(VisuFct_GetClientData_Name);
			if (getClientData != null) {
				ISequenceStatement2 generatedCode = getClientData.AssureImplementation(LMBuilder);

				IExpressionStatement statement = LMBuilder.CreateAssignmentStatement(null,
					LMHelp.CreateVarExpr(VisuFct_GetClientData_Name), LMHelp.CreateVarExpr("_pCurrentClientData"));

				generatedCode.AddStatement(statement);
			}
		}

		/// <summary>
		/// Returns the result of VisuFctAreAllElementsHidden(THIS^) and adds the IVisibilityInfo
		/// interface only when three things hold: the element list supports IVisualElemList6, every
		/// element has dynamic visibility, and no background bitmap or color is used. In every
		/// other case the method returns the literal FALSE.
		/// </summary>
		void GenerateAreAllElementsHidden() {
			Method areAllElementsHidden = _visuFb.GetMethod("AreAllElementsHidden");
			Debug.Assert(areAllElementsHidden != null, "areAllElementsHidden != null");
			var visuElemList = _context.VisualObject.VisualElemList as IVisualElemList6;
			bool usefctAreAllElementsHidden = false;
			if (visuElemList != null) {
				IBackgroundSettings background = visuElemList.Background;

				if ((visuElemList.AllElementsHaveDynamicVisibility) && !background.UseBackgroundBitmap && !background.UseBackgroundColor) {
					usefctAreAllElementsHidden = true;
				}
			}
			IExpressionStatement assignment;
			if (usefctAreAllElementsHidden) {
				IExpression fctAreAllElementsHidden = LMHelp.CreateFunctionCallExpression("VisuElems.VisuFctAreAllElementsHidden", LMHelp.ThisDeref);

				assignment = LMBuilder.CreateAssignmentStatement(null,
					LMHelp.CreateVarExpr("AreAllElementsHidden"),
					fctAreAllElementsHidden);

				_visuFb.AddInterface(LMBuilder.CreateCompoAccessExpression(null, LMHelp.CreateVarExpr("VisuElems"), LMHelp.CreateVarExpr("IVisibilityInfo")));
			} else {
				// We can't do much, so we don't change elements visibilities.
				assignment = LMBuilder.CreateAssignmentStatement(null,
					LMHelp.CreateVarExpr("AreAllElementsHidden"),
					LMBuilder.CreateLiteralExpression(null, false));
			}

			var generatedCode = LMBuilder.CreateSequenceStatement(null);
			generatedCode.AddStatement(assignment);

			// Assigns a fresh sequence instead of calling AssureImplementation, so any body
			// already present is replaced.
			areAllElementsHidden.Implementation = generatedCode;
		}

		/// <summary>
		/// Does something only when the meta object asks for container size access. It then
		/// declares the two size provider instances and the read-only Visu and Container
		/// properties, builds the two getter bodies and makes SetContainerSize forward its size.
		/// </summary>
		void GenerateContainerVisuSizeAccess() {
			if (HasContainerVisuSizeAccess) {
				Property getVisu = _visuFb.GetProperty("__getVisu");
				Debug.Assert(getVisu != null, "visu != null");

				Property getContainer = _visuFb.GetProperty("__getContainer");
				Debug.Assert(getContainer != null, "container != null");

				Method setContainerSize = _visuFb.GetMethod("SetContainerSize");
				Debug.Assert(setContainerSize != null, "setContainerSize != null");

				const string VisuVarName = "_visu";
				const string ContainerVarName = "_container";

				VarInfo visuVarInfo = VarInfo.Create(VisuVarName, "VisuElems.VisuSizeProvider");
				VarInfo containerVarInfo = VarInfo.Create(ContainerVarName, "VisuElems.ContainerSizeProvider");

				VarInfo visuProperty = VarInfo.Create("Visu", "VisuElems.ISizeProvider");
				visuProperty.AddAttribute(CompileAttributes.ATTRIBUTE_PROPERTY);
				visuProperty.AddAttribute(CompileAttributes.ATTRIBUTE_GET);

				VarInfo containerProperty = VarInfo.Create("Container", "VisuElems.ISizeProvider");
				containerProperty.AddAttribute(CompileAttributes.ATTRIBUTE_PROPERTY);
				containerProperty.AddAttribute(CompileAttributes.ATTRIBUTE_GET);

				_visuFb.DeclareVariable(visuVarInfo);
				_visuFb.DeclareVariable(containerVarInfo);
				_visuFb.DeclareVariable(visuProperty);
				_visuFb.DeclareVariable(containerProperty);

				// Assign Visu
				IExpressionStatement assign = LMBuilder.CreateAssignmentStatement(null,
					LMHelp.CreateVarExpr("Visu"),
					LMHelp.CreateVarExpr("_Visu"));

				// Each getter body follows the same pattern: assign the property from the
				// instance, switch implicit mode on, mark the return label position, copy the
				// property into the getter result, then switch implicit mode off.
				ISequenceStatement2 clientDataSequence = LMBuilder.CreateSequenceStatement(null);
				clientDataSequence.AddStatement(assign);

				clientDataSequence.AddStatement(LMBuilder.CreatePragmaStatement2(null, "implicit on"));
				clientDataSequence.AddStatement(LMBuilder.CreatePragmaStatement2(null, "returnlabelposition"));
				assign = LMBuilder.CreateAssignmentStatement(null, LMHelp.CreateVarExpr("__getVisu"), LMHelp.CreateVarExpr("Visu"));
				clientDataSequence.AddStatement(assign);
				clientDataSequence.AddStatement(LMBuilder.CreatePragmaStatement2(null, "implicit off"));

				getVisu.Implementation = clientDataSequence;

				// Assign Container
				assign = LMBuilder.CreateAssignmentStatement(null,
					LMHelp.CreateVarExpr("Container"),
					LMHelp.CreateVarExpr("_Container"));

				clientDataSequence = LMBuilder.CreateSequenceStatement(null);
				clientDataSequence.AddStatement(assign);
				clientDataSequence.AddStatement(LMBuilder.CreatePragmaStatement2(null, "implicit on"));
				clientDataSequence.AddStatement(LMBuilder.CreatePragmaStatement2(null, "returnlabelposition"));
				assign = LMBuilder.CreateAssignmentStatement(null, LMHelp.CreateVarExpr("__getContainer"), LMHelp.CreateVarExpr("Container"));
				clientDataSequence.AddStatement(assign);
				clientDataSequence.AddStatement(LMBuilder.CreatePragmaStatement2(null, "implicit off"));

				getContainer.Implementation = clientDataSequence;

				// Other
				clientDataSequence.AddStatement(LMBuilder.CreatePragmaStatement2(null, "returnlabelposition"));

				// Forwards the method's iWidth and iHeight inputs unchanged to the container
				// provider's SetContainerSize.
				IStatement st = LMHelp.CreateMethodCallStatement(LMHelp.CreateVarExpr("_Container"),
					"SetContainerSize",
					LMHelp.CreateVarExpr("iWidth"),
					LMHelp.CreateVarExpr("iHeight"));

				ISequenceStatement2 sequenceSetContainer = setContainerSize.AssureImplementation(LMBuilder);
				sequenceSetContainer.AddStatement(st);
			}
		}

		#region dynamic instances
		/// <summary>
		/// Adds every declaration the instance list reports, in the order the list returns them.
		/// </summary>
		void DeclareDynamicInstances(DynamicInstancesList_Base instancesInfo) {
			foreach (VarInfo varinfo in instancesInfo.GetDeclarations()) {
				_visuFb.DeclareVariable(varinfo);
			}
		}
		/// <summary>
		/// The dynamic instances are handed to the animation builder before its statements are
		/// inserted. The init statements go to the point captured during init, and the update
		/// statements to the point captured during update.
		/// </summary>
		void GenerateClientAnimations(ClientAnimationBuilder clientAnimations, DynamicInstancesList_Base instancesInfo, SequenceStatementInsertHelper beforeElemInit, SequenceStatementInsertHelper beforeElemUpdate) {
			clientAnimations.AddDynamicInstances(instancesInfo);
			beforeElemInit.Insert(clientAnimations.InitStatements);
			beforeElemUpdate.Insert(clientAnimations.UpdateStatements);
		}
		#endregion

		#region hotkeys
		/// <summary>
		/// Only hotkeys that implement IHotkeyInput2 count. Group entries are de-duplicated by the
		/// id that _localUserGroupIds assigns. For example, rights for groups A, B and A give two
		/// entries. bHotkeysWithAccessRights becomes true once the first entry is added. Hotkeys
		/// without any rights return true with an empty list and the flag false.
		/// </summary>
		bool CheckForHotkeysAndGroups(out List<GroupIdAndName> GroupIdAndName, out bool bHotkeysWithAccessRights) {
			bHotkeysWithAccessRights = false;
			bool bHotkeysExist = false;
			GroupIdAndName = new List<GroupIdAndName>();
			//Hotkey visu import / export: Code generator must create hotkeys, which parent is visu element.
			foreach (IHotkeyInput input in _context.VisualObject.Hotkeys.ConfiguredHotkeys) {
 				if (input is IHotkeyInput2) {
					bHotkeysExist = true;
					IHotkeyInput2 key = input as IHotkeyInput2;
					if (key.AccessRights != null) {
						foreach (IVisuAccessRightHotkeyInfo rightInfo in key.AccessRights) {
							GroupIdAndName GroupEntry = new GroupIdAndName(_localUserGroupIds.GetId(rightInfo.GroupName), rightInfo.GroupName);
							if (!GroupIdAndName.Exists(item => item.GroupId == GroupEntry.GroupId)) {
								GroupIdAndName.Add(GroupEntry);
								bHotkeysWithAccessRights = true;
							}
						}
					}
				}
			}
			return bHotkeysExist;
		}

		#endregion hotkeys

		#region dialog
		
		/// <summary>
		/// The generated SetResult body stores the method's first input argument in _result, which
		/// GetResult returns.
		/// </summary>
		[SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "We're currently supporting only a single interface.")]
		void GenerateDialogSetResult() {
			Method setResult = _visuFb.GetMethod("SetResult");
			Debug.Assert(setResult != null, "setResult != null");

			ISequenceStatement2 code = setResult.AssureImplementation(LMBuilder);

			IExpression param = GetNthInputArgument(setResult, 0);
			Debug.Assert(param != null, "param != null");

			IAssignmentStatement st = LMBuilder.CreateAssignmentStatement(null, LMHelp.CreateVarExpr("_result"), param);
			code.AddStatement(st);
		}
		[SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "We're currently supporting only a single interface.")]
		void GenerateDialogGetResult() {
			// Returns the value that SetResult last stored in _result.
			Method getResult = _visuFb.GetMethod("GetResult");
			Debug.Assert(getResult != null, "getResult != null");

			ISequenceStatement2 code = getResult.AssureImplementation(LMBuilder);

			IAssignmentStatement st = LMBuilder.CreateAssignmentStatement(null, 
				LMHelp.CreateVarExpr("GetResult"), LMHelp.CreateVarExpr("_result"));
			code.AddStatement(st);
		}
		/// <summary>
		/// The dialog instance is the block itself, so the body returns THIS.
		/// </summary>
		void GenerateDialogGetInstance() {
			Method getinstance = _visuFb.GetMethod("GetInstance");
			Debug.Assert(getinstance != null, "getInstance != null");

			ISequenceStatement2 code = getinstance.AssureImplementation(LMBuilder);

			IAssignmentStatement st = LMBuilder.CreateAssignmentStatement(null,
				LMHelp.CreateVarExpr("GetInstance"), LMBuilder.CreateThisExpression(null));
			code.AddStatement(st);
		}
		/// <summary>
		/// Returns SIZEOF of the dialog struct type when the interface has at least one relevant
		/// variable, and the literal 0 otherwise. This covers both a null InterfaceInfo and an
		/// empty variable list.
		/// </summary>
		void GenerateDialogGetInterfaceSize() {
			Method getInterfaceSize = _visuFb.GetMethod("GetDialogInterfaceSize");
			Debug.Assert(getInterfaceSize != null, "getInterfaceSize != null");

			ISequenceStatement2 code = getInterfaceSize.AssureImplementation(LMBuilder);

			IExpression getInterfaceSizeVar = LMHelp.CreateVarExpr("GetDialogInterfaceSize");
			if(GetNumOfVarsFromInterface() > 0) {
				IExpression dialogStruct = LMHelp.CreateVarExpr(DialogStructType());
				IStatement st = LMBuilder.CreateAssignmentStatement(null, getInterfaceSizeVar,
					LMBuilder.CreateOperatorExpression(null, Operator.Sizeof, dialogStruct));
				code.AddStatement(st);
			}
			else {
				IStatement st = LMBuilder.CreateAssignmentStatement(null, getInterfaceSizeVar, LMHelp.Value_0_Literal);
				code.AddStatement(st);
			}
		}

		/// <summary>
		/// Dereferences InterfaceInfo without a check, so callers must make sure it is set.
		/// GetNumOfVarsFromInterface does this first.
		/// </summary>
		VarInfo[] GetRelevantInterfaceVariables() {
			return _context.InterfaceInfo.RelevantInterfaceVariables;
		}
		int GetNumOfVarsFromInterface() {
			if(_context.InterfaceInfo == null) {
				return 0;
			}
			return GetRelevantInterfaceVariables().Length;
		}
		/// <summary>
		/// Calls to this method are compiled away unless the C# symbol named in the attribute is
		/// defined. When the calls remain and GE_V35_15 holds, the debug call is added only inside
		/// a check for the CALL_DIALOG_DEBUG_METHOD define in the generated code.
		/// </summary>
		[Conditional("CALL_DIAGLOG_DEBUG_METHOD")]
		void AddDialogDebugFunctionCall(bool bSet, ISequenceStatement2 code) {
			if(CompilerVersions.GE_V35_15) {
				IExpression literalBool = LMHelp.GetBooleanLiteral(bSet);
				IExpression ifCondition = LMHelp.CreateCompilerDefineDefined("CALL_DIALOG_DEBUG_METHOD");
				IStatement st = GenerateDialogDebugCallStatement(literalBool);
				AddStatementToTheCode(code, ifCondition, st);
			}
		}

		#endregion dialog
	}
}
