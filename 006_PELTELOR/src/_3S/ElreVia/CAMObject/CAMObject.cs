/*
 * Holds an editable cam profile and turns it into IEC source for the compiler. The profile is a
 * master/slave area, an ordered list of segments whose shared end points form the bounds, optional
 * periodicity, tappet tracks and compile properties. Editing methods (InsertPoint, ModifyPoint,
 * ModifySegment, DeleteObject, CheckDimension) change _Segments in place and then call
 * SmoothTable, which keeps asking freshly built bound objects to make neighbouring segments agree.
 * Bounds are never stored: Bound(i) wraps the two segments that meet at index i. GetLanguageModel
 * writes an XML language model declaring the data array, the tappet array and an MC_CAM_REF, gated
 * on compiler and SoftMotion versions. Each language model request also reruns the continuity
 * checks and replaces the CAM messages.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Messages;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Controls;
using _3S.ElreVia;
using _3S.ElreVia.Core;
using _3S.ElreVia.ApplicationObject;
using _3S.ElreVia.Utilities;
using System.Xml;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Refactoring;
using _3S.ElreVia.SoftMotion;

namespace _3S.ElreVia.CAMObject
{
	/// <summary>
	/// Summary description for CAMObject.
	/// </summary>
	[TypeGuid("{FEA841A8-CB28-421c-8D22-C7226C528B66}")]
	[StorageVersion("3.3.0.0")]
	public class CAMObject : GenericObject2, ICAMObject3, ICAMSerializable, ILanguageModelProvider
	{
		/// <summary>
		/// Fixed GUID shared by every instance and returned unchanged by both NamespaceGuid and the
		/// instance property Namespace.
		/// </summary>
		private static readonly Guid GUID_POUNAMESPACE = new Guid("{E5B60C93-5445-4e40-ADA9-CD9C005549B4}");
		// Nachkommastellen bei CheckContinuity
		private static readonly double _cEpsilon = 0.000001;

		#region Generic object members
		private IMetaObject _metaObject;
        [DefaultSerialization("Name"), StorageVersion("3.3.0.0"), DefaultDuplication(DuplicationMethod.Clone)]
		private string _Name;
        [DefaultSerialization("Dimension"), StorageVersion("3.3.0.0"), DefaultDuplication(DuplicationMethod.Clone)]
		private CAMArea _Dimension;
        [DefaultSerialization("Periodic"), StorageVersion("3.3.0.0"), DefaultDuplication(DuplicationMethod.Copy)]
		private bool _Periodic;
        [DefaultSerialization("Period"), StorageVersion("3.3.0.0"), DefaultDuplication(DuplicationMethod.Copy)]
		private double _Period;
        /// <summary>
        /// Filled only in BeforeSerialize from the current bounds, so the stored point list always
        /// mirrors the segments at save time.
        /// </summary>
        [DefaultSerialization("Points"), StorageVersion("3.3.0.0"), DefaultDuplication(DuplicationMethod.Clone)]
		private ArrayList _Points;
        /// <summary>
        /// Ordered by master value; the end point of segment i is the start of segment i+1, and
        /// every edit below relies on that order when it inserts or removes at an index.
        /// </summary>
        [DefaultSerialization("Segments"), StorageVersion("3.3.0.0"), DefaultDuplication(DuplicationMethod.Clone)]
		private ArrayList _Segments;
        [DefaultSerialization("TappetTracks"), StorageVersion("3.3.0.0"), DefaultDuplication(DuplicationMethod.Clone)]
		private ArrayList _TappetTracks;
        [DefaultSerialization("Properties"), StorageVersion("3.3.0.0"), DefaultDuplication(DuplicationMethod.Clone)]
		private CAMProperty _Properties;

		public static Guid NamespaceGuid
		{
			get	{return GUID_POUNAMESPACE;} // used for POU guid generation - must be unique for each POU type
		}

		public Guid Namespace
		{
			get { return NamespaceGuid; }
		}

		/// <summary>
		/// A name is accepted only if it is a valid identifier and also pure ASCII; failing either
		/// test rejects it.
		/// </summary>
		public bool CheckName(string stName)
		{
			return Common.CheckIdentifier(stName) && Common.IsASCII(stName);
		}

		public IEmbeddedObject[] EmbeddedObjects
		{
			get
			{
				return null;
			}
		}

		public string GetContentString(ref long nPosition, ref int nLength, bool bWord)
		{
			return null;
		}

		public string GetPositionText(long nPosition)
		{
			long lCol;
			short ushortLine;
			PositionHelper.SplitPosition(nPosition, out lCol, out ushortLine);
			return null;
		}

		public void HandleRenamed()
		{
		}

		public IMetaObject MetaObject
		{
			get
			{
				return _metaObject;
			}
			set
			{
				_metaObject = value;
			}
		}

		/// <summary>
		/// One segment manager is shared by every CAMObject; the first constructor call creates it
		/// and CAMSegmentManager hands out that same instance.
		/// </summary>
		private static CAMSegmentManager s_csm;

		/// <summary>
		/// Returns a new typed list each call, so adding or removing items in it leaves _Segments
		/// unchanged, while calls on its elements still act on the stored segments.
		/// </summary>
		private IList<ICAMSegment2> Segments()
		{
			return _Segments.Cast<ICAMSegment2>().ToList();
		}

		private ICAMSegment2 Segments(int i)
		{
			return (ICAMSegment2)_Segments[i];
		}

		private ICAMPoint StartPoint
		{
			get {return Segments().First()?.StartPoint;}
		}

		private ICAMPoint EndPoint
		{
			get {return Segments().Last()?.EndPoint;}
		}

		/// <summary>
		/// Builds a new bound view on each call. Index 0 and index NumberOfSegments both get the
		/// last and first segment plus the period (0 when not periodic), which lets the ends be
		/// matched across the wrap. Any other index joins segments i-1 and i. Example: with 3
		/// segments, Bound(2) joins segments 1 and 2, and any index outside 0..3 yields null.
		/// </summary>
		private ICamBound Bound(int i)
		{
			if (i < 0 || i > NumberOfSegments) { return null; }
			if (i == 0) { return new StartBound(Segments().Last(), Segments().First(), Periodic ? Period : 0.0, Dimension); }
			if (i == NumberOfSegments) { return new EndBound(Segments().Last(), Segments().First(), Periodic ? Period : 0.0, Dimension); }
			return new IntermediateBound(Segments(i - 1), Segments(i));
		}

		/// <summary>
		/// One bound per point, so N segments give N+1 bounds; with no segments NumberOfPoints is 0
		/// and the list is empty.
		/// </summary>
		private IList<ICamBound> Bounds()
		{
			var bounds = new List<ICamBound>();
			for (int i = 0; i < NumberOfPoints; i++)
				bounds.Add(Bound(i));
			return bounds;
		}

		/// <summary>
		/// Explicit interface members that only forward to the DefaultUniqueIdGenerator base
		/// methods of the same names.
		/// </summary>
		private class LocalUniqueIdGenerator : DefaultUniqueIdGenerator, IUniqueIdGenerator
		{
			void IUniqueIdGenerator.Reset()
			{
				base.Reset();
			}

			long IUniqueIdGenerator.GetNext(bool bMarkAsUsed)
			{
				return base.GetNext(bMarkAsUsed);
			}

			void IUniqueIdGenerator.Use(long nId)
			{
				base.Use(nId);
			}

			bool IUniqueIdGenerator.IsUsed(long nId)
			{
				return base.IsUsed(nId);
			}

			void IUniqueIdGenerator.RestoreFromString(string st)
			{
				base.RestoreFromString(st);
			}

			string IUniqueIdGenerator.StoreToString()
			{
				return base.StoreToString();
			}
		}

		private IUniqueIdGenerator _idGen = new LocalUniqueIdGenerator();

		public IUniqueIdGenerator UniqueIdGenerator
		{
			get { return _idGen; }
		}

        /// <summary>
        /// Bit mask of the orders CheckContinuity tests: bit 0 position, bit 1 velocity, bit 2
        /// acceleration, bit 3 jerk. The default 7 (binary 0111) turns on position, velocity and
        /// acceleration and leaves jerk off.
        /// </summary>
        [DefaultSerialization("ContinuityRequirements"), StorageVersion("3.3.0.0"), DefaultDuplication(DuplicationMethod.Copy)]
		uint _ContinuityRequirements = 7;
		#endregion

		/// <summary>
		/// CAM Editor File
		/// </summary>
		/// 
        public CAMObject()
        {
            // static CAM Segment Manager
            if (s_csm == null)
                s_csm = new CAMSegmentManager();

            // CAM Area
            _Dimension = new CAMArea(0,0,360,360);
            // The area spans 0..360 on both axes. The default table below splits it at master 120
            // and 240 (360/3 and 360*2/3) into three fifth-order segments rising from (0,0) to
            // (360,360). Both inner joints get velocity 360/360 = 1, and both ends get velocity 0.
            _Dimension.dMasterStart = 0;
            _Dimension.dMasterEnd   = 360;
            _Dimension.dSlaveStart  = 0;
            _Dimension.dSlaveEnd    = 360;

            // CAM Periodic
            _Periodic = true;

            // CAM Period
            _Period = 360;

            // CAM Segments => Default Linie
            _Segments = new ArrayList  {
                                    new CAMSegPoly5( // PointStart
                                                     new CAMPoint(0,0,0,0,0.0025),
                                                     // PointEnd
                                                     new CAMPoint(_Dimension.dMasterEnd/3, _Dimension.dSlaveEnd/3, _Dimension.dMasterEnd / _Dimension.dSlaveEnd,0,0.0016666666666666666666666666666667)),
                                    new CAMSegPoly5( // PointStart
                                                     new CAMPoint(_Dimension.dMasterEnd/3, _Dimension.dSlaveEnd/3, _Dimension.dMasterEnd / _Dimension.dSlaveEnd,0,0),
                                                     // PointEnd
                                                     new CAMPoint(_Dimension.dMasterEnd * 2/3 , _Dimension.dSlaveEnd * 2/3, _Dimension.dMasterEnd / _Dimension.dSlaveEnd,0,0)),
                                    new CAMSegPoly5( // PointStart
                                                     new CAMPoint(_Dimension.dMasterEnd * 2/3 , _Dimension.dSlaveEnd * 2/3, _Dimension.dMasterEnd / _Dimension.dSlaveEnd,0,0.0016666666666666666666666666666667),
                                                     // PointEnd
                                                     new CAMPoint(_Dimension.dMasterEnd, _Dimension.dSlaveEnd,0,0,0.0025))
                                   };

            // CAM Tappet Tracks
            _TappetTracks = new ArrayList();

            // CAM Properties
            _Properties = new CAMProperty();

            // Only the stored default; the public Name property reads the meta object's name
            // instead.
            _Name = "Cam";
        }


		public override void BeforeSerialize()
		{
			base.BeforeSerialize ();
			// Recomputed on every save so the stored _Points matches the segments as they are now.
			ComputeCompatibilityParameters();
		}

		private void ComputeCompatibilityParameters()
		{
			_Points = new ArrayList(Bounds().Select(bound => bound.GetPoint()).ToArray());
		}

        #region Calculation
        /// <summary>
        /// Maps x into [0, m) for the normal case and returns 0 when m is 0. Example: x = -370, m =
        /// 360 gives truncate(-1.03) = -1, lowered to -2 for a negative x, so the result is -370 +
        /// 720 = 350. For x = 370 the result is 370 - 360 = 10.
        /// </summary>
        internal static double fmod(double x, double m)
        {
            int divisions;
            if (m==0) return 0; // avoid division by zero
            divisions = (int)Math.Truncate(x/m);
            if (x<0) divisions--; // special treatment for negatives
            return x-divisions*m;
        }
        #endregion

        public string GetLanguageModel()
		{
			// Every later step reads _metaObject (GUID, name, project handle), so a CAM that is
			// not attached to a meta object cannot produce a language model.
			if (_metaObject == null)
				throw new InvalidOperationException("This object does not belong to a meta object.");
			
			// get parent object
			Guid appId = Guid.Empty;
			Guid plcLogicId = Guid.Empty;
			// The parent decides which attribute the root element gets: an application parent
			// yields application-id, a PLC logic parent yields plclogic-id, and any other parent
			// yields neither.
			if (_metaObject.ParentObjectGuid != Guid.Empty)
			{
				IMetaObject met = APEnvironment.ObjectMgr.GetObjectToRead(_metaObject.ProjectHandle, _metaObject.ParentObjectGuid);
				Debug.Assert(met != null);
				if (met.Object is IApplicationObject)
					appId = met.ObjectGuid;
				else if (met.Object is _3S.ElreVia.PlcLogicObject.IPlcLogicObject)
					plcLogicId = met.ObjectGuid;
			}

			// object-level
            StringWriter w = new StringWriter();
            XmlTextWriter writer = new XmlTextWriter(w);

			#region Object-Level
			writer.WriteStartElement("language-model");
			if (appId != Guid.Empty)
				writer.WriteAttributeString("application-id", appId.ToString());
			if (plcLogicId != Guid.Empty)
				writer.WriteAttributeString("plclogic-id", plcLogicId.ToString());
			writer.WriteAttributeString("object-id", XmlConvert.ToString(_metaObject.ObjectGuid));
			IProject project = APEnvironment.Engine.Projects.GetProjectByHandle(_metaObject.ProjectHandle);
			Debug.Assert(project != null);
			if (project.Library)
				writer.WriteAttributeString("library-id", project.Id);

			#region Global-Interface
			// The global interface carries the VAR_GLOBAL block from GetDeclarationSnippet, named
			// through GetGVLName, and uses the object's own GUID as its id.
			writer.WriteStartElement("global-interface");
			writer.WriteAttributeString("id", XmlConvert.ToString(_metaObject.ObjectGuid));
			writer.WriteAttributeString("name", GetGVLName(_metaObject.Name));
			List<Msg> messages = new List<Msg>();
			string sDecPart = GetDeclarationSnippet(messages);
			// GetImplementationSnippet is called here whatever the compiler version, so
			// CheckContinuity and its message refresh run on every language model request, even
			// when the body is not written out.
			string sImpPart = GetImplementationSnippet();

			if (sDecPart.Length > 0)
				writer.WriteElementString("interface", sDecPart);
			writer.WriteEndElement();
			#endregion Global-Interface

			#region Error List
			if (messages.Count > 0)
			{
				writer.WriteStartElement("pou");
				writer.WriteAttributeString("id", XmlConvert.ToString(_metaObject.ObjectGuid));
				writer.WriteAttributeString("name", _metaObject.Name);
				string st = string.Format("\r\n    {{attribute 'linkalways'}}\r\n    PROGRAM {0}_Errors\r\n    VAR\r\n    END_VAR\r\n    ", _metaObject.Name);
				writer.WriteElementString("interface", st);
				StringBuilder stb = new StringBuilder();
				foreach (Msg msg in messages)
				{
					stb.AppendFormat("{0}\n", Pragma.Message(msg));
				}
				writer.WriteElementString("body", stb.ToString());
				writer.WriteEndElement();
			}
			#endregion
			
			#region CAM Object POU
			if (APEnvironment.CompilerVersionMgr.CompilerVersionGreaterEq(3,4,0,0)
				&& ! APEnvironment.CompilerVersionMgr.CompilerVersionGreaterEq(3,4,4,0)) // CAM manager check is done before 3.4.4.0 (==> 3.4.4.0 comparison is improved to deal with changed SoftMotion version specifications)
			{
				// guid = parent guid +1; guarantee same duplicated guidd for all CAM's
				byte[] guid = _metaObject.ObjectGuid.ToByteArray();
				// Raises one byte of the object GUID to derive a second id. The same object GUID
				// always gives the same POU id, and that id never equals the global-interface id
				// written above.
				guid[10]++;

				writer.WriteStartElement("pou");
				writer.WriteAttributeString("id", XmlConvert.ToString(new Guid(guid)));
				writer.WriteAttributeString("name", _metaObject.Name);
				string sDec = string.Format("\r\n    {{attribute 'hide'}}\r\n    {{attribute 'linkalways'}}\r\n    {{attribute 'call_after_global_init_slot':='51000'}}\r\n    {{implicit on}}\r\n    PROGRAM {0}_POU\r\n    VAR\r\n    END_VAR\r\n    ", _metaObject.Name);
				writer.WriteElementString("interface", sDec);
				writer.WriteElementString("body", sImpPart);
				writer.WriteEndElement();
			}
			#endregion
			writer.WriteEndElement(); // "language-model"
			#endregion Object-Level

			writer.Close();

			return w.ToString();
		}

		internal static string GetGVLName(string stMetaObjectName)
		{
			if (APEnvironment.CompilerVersionMgr.CompilerVersionGreaterEq(3,5,5,0))
				return "GVL_for_" + stMetaObjectName;
			else 
				return stMetaObjectName;
		}

		/// <summary>
		/// Always returns a complete VAR_GLOBAL ... END_VAR block. When the SoftMotion version
		/// check fails, the block stays empty and the error is added to msgs instead, and the
		/// caller then writes it into the error POU.
		/// </summary>
		internal string GetDeclarationSnippet(IList<Msg> msgs)
		{
			IConverterToIEC conv = APEnvironment.LanguageModelMgr.GetConverterToIEC(true, true, DisplayMode.Complete);

			StringBuilder sb = new StringBuilder();
			if (APEnvironment.CompilerVersionMgr.CompilerVersionGreaterEq(3,4,0,0))
			{
				sb.AppendLine("\r\n{attribute 'linkalways'}\r\n");
			}
			sb.Append("VAR_GLOBAL\n");
			
			/*******************************
			  check if legal SoftMotion toolset is present
			 *******************************/
			Version minUseVersion = GetMinSoftmotionVersion();
			if (Properties.CompileType == CAMCompileType.CompileIntoSMCElrevia
				&& (APEnvironment.SoftMotionProfileMgr.CurrentVersion == null || APEnvironment.SoftMotionProfileMgr.CurrentVersion < minUseVersion))
			{
				msgs.Add(CreateSoftmotionVersionCompileErrorMsg(APEnvironment.SoftMotionProfileMgr.CurrentVersion, minUseVersion));
			}
			else
			{
				CreateCamTableDeclaration(sb, conv);
			}

			sb.Append("END_VAR\n");
			return sb.ToString();
		}

		private Msg CreateSoftmotionVersionCompileErrorMsg(Version currentVersion, Version minVersion)
		{
			string stMsg;
			if (currentVersion == null)
				stMsg = string.Format(APEnvironment.Engine.ResourceManager.GetString(typeof (Strings), "CamNeedsSoftmotionVersion_2"), MetaObject.Name, minVersion.ToString());
			else
				stMsg = string.Format(APEnvironment.Engine.ResourceManager.GetString(typeof (Strings), "CamNeedsHigherSoftmotionVersion_3"), currentVersion.ToString(), MetaObject.Name, minVersion.ToString());

			return new Msg(Msg.ESeverity.ERROR, stMsg, MetaObject.ObjectGuid, -1);
		}

		/// <summary>
		/// Writes the data array (&lt;name&gt;_A), then the tappet array (&lt;name&gt;_T) when
		/// there are tappets, then the MC_CAM_REF that points at both with ADR. The array names
		/// here must match the suffixes the Serialize methods append.
		/// </summary>
		private void CreateCamTableDeclaration(StringBuilder sb, IConverterToIEC conv)
		{
			if (APEnvironment.CompilerVersionMgr.CompilerVersionGreaterEq(3,5,2,0)
				&& ! APEnvironment.CompilerVersionMgr.CompilerVersionGreaterEq(3,5,7,0))
			{
				sb.Append("{attribute 'init_on_onlchange'}\n");
			}


			IList<ICAMPoint> camPoints = Bounds().Select(bound => bound.GetPoint()).ToList<ICAMPoint>();
			if (APEnvironment.CompilerVersionMgr.CompilerVersionGreaterEq(3,5,5,0))
				camPoints = InsertPointsForLineSegments();
			switch (Properties.CompileType)
			{
				case CAMCompileType.CompileIntoSMCElreviaXYVA:
					SerializeXYVAPoints(_metaObject.Name, camPoints, sb, conv);
					break;
				case CAMCompileType.CompileIntoElreviaIECTableRelative:
					SerializeXTable(_metaObject.Name, sb, conv);
					break;
				case CAMCompileType.CompileIntoElreviaIECTableAbsolute:
					SerializeXYTable(_metaObject.Name, sb, conv);
					break;
				case CAMCompileType.CompileIntoSMCElrevia:
					SerializeSegments(_metaObject.Name, _Segments.Cast<ICAMSegment2>(), sb, APEnvironment.SoftMotionProfileMgr.CurrentVersion);
					break;
			}
			int nNumTappets;
			SerializeTappets(sb, conv, out nNumTappets);

			if (APEnvironment.CompilerVersionMgr.CompilerVersionGreaterEq(3,5,2,0)
				&& ! APEnvironment.CompilerVersionMgr.CompilerVersionGreaterEq(3,5,7,0))
			{
				sb.Append("{attribute 'init_on_onlchange'}\n");
			}


			sb.Append(_metaObject.Name);
			sb.Append(": MC_CAM_REF := (nElements := ");
			if (APEnvironment.CompilerVersionMgr.CompilerVersionGreaterEq(3,5,0,0))
			{
				switch(Properties.CompileType)
				{
					case CAMCompileType.CompileIntoSMCElreviaXYVA: sb.Append(camPoints.Count); sb.Append(", byType := 3"); break;
					case CAMCompileType.CompileIntoElreviaIECTableRelative: sb.Append(Properties.Points); sb.Append(", byType := 1, byVarType := 6"); break;
					case CAMCompileType.CompileIntoElreviaIECTableAbsolute: sb.Append(Properties.Points); sb.Append(", byType := 2, byVarType := 6"); break;
					case CAMCompileType.CompileIntoSMCElrevia: sb.Append(_Segments.Count); sb.Append(", byType := 4"); break;
				}
				
			}
			else
			{
				sb.Append(NumberOfPoints);
				sb.Append(", byType := 3");
			}
			
			sb.Append(", xStart := ");
			sb.Append(conv.GetReal(Dimension.dMasterStart, TypeClass.Lreal));
			sb.Append(", xEnd := ");
			sb.Append(conv.GetReal(Dimension.dMasterEnd, TypeClass.Lreal));
			sb.Append(", nTappets := ");
			sb.Append(nNumTappets);
			sb.Append(", strCAMName := '");
			if(APEnvironment.CompilerVersionMgr.CompilerVersionGreaterEq(3,5,0,0))
			{
				sb.Append(Name);
			}
			else
			{
				sb.Append("Cam");
			}
			
			
			sb.Append("', pce := ADR(");
			sb.Append(_metaObject.Name);
			sb.Append("_A)");

			// The pt member is set only when SerializeTappets declared a <name>_T array, which it
			// does only for a positive count.
			if(nNumTappets > 0)
			{
				sb.Append(", pt := ADR(");
				sb.Append(_metaObject.Name);
				sb.Append("_T)");
			}

			if (APEnvironment.CompilerVersionMgr.CompilerVersionGreaterEq(3,4,4,0))
				sb.Append(", xPartofLM := TRUE");
			sb.Append(");\n");
        }

        /// <summary>
        /// Writes one SMC_CAMTappet element. bLast closes the whole array with ")];" instead of a
        /// separating "),".
        /// </summary>
        private void AddTappetDeclarationSnippet(StringBuilder sb, IConverterToIEC conv, int iID, double x, int ctt, int cta, bool bLast)
        {
            sb.Append("\t(x := ");
   			sb.Append(conv.GetReal(x, TypeClass.Lreal));
	   		sb.Append(", ctt := ");
	   		sb.Append(ctt);
	   		sb.Append(", iGroupID := ");
	   		sb.Append(iID);
	   		sb.Append(", cta := ");
	   		sb.Append(cta);
			if (bLast)
	   			sb.Append(")];\n");
			else
				sb.Append("),\n");
        }

        /// <summary>
        /// Counts in a first pass and emits in a second. The emitting pass lowers nTappets once per
        /// element written, so it reaches 0 exactly at the last element, and that element closes
        /// the array. Both passes must treat each tappet alike, or the bracket would land on the
        /// wrong element. Example: tappet A/A plus tappet negative B/positive None count as 1 + 1 =
        /// 2, giving ARRAY[0..1].
        /// </summary>
        private void SerializeTappets(StringBuilder sb, IConverterToIEC conv, out int numTappets)
        {
        	/*******************************
        	   calculate number of tappets
        	 *******************************/
        	int nTappets = 0;
        	for (int ii = 0; ii < _TappetTracks.Count; ii++)
        	{
        		ICAMTappetTrack ctt = (ICAMTappetTrack)_TappetTracks[ii];

        		for (int jj = 0; jj < ctt.NumberOfTappets; jj++)
        		{
        			ICAMTappet ct = ctt.GetTappet(jj);

        			// Dual Action
        			if(ct.NegativePass.ActionType == ct.PositivePass.ActionType) // Negative == Positive
        			{
        				if(ct.NegativePass.ActionType != CAMTappetActionType.None)
							++nTappets;
        			}
        			// Single Action
        			else
        			{
        				if(ct.PositivePass.ActionType != CAMTappetActionType.None)
							++nTappets;
        				if(ct.NegativePass.ActionType != CAMTappetActionType.None)
							++nTappets;
        			}
        		}
        	}

        	// Set before the emitting pass, because that pass counts nTappets down to zero.
        	numTappets = nTappets;

			#region building declaration part
			// check if there are any tappets at all
			if (nTappets > 0)
			{
				//-->Tappet-definition
				if(APEnvironment.CompilerVersionMgr.CompilerVersionGreaterEq(3,5,2,0)
					&& ! APEnvironment.CompilerVersionMgr.CompilerVersionGreaterEq(3,5,7,0))
				{
					sb.Append("{attribute 'init_on_onlchange'}\n");
				}
				sb.Append(_metaObject.Name);
				sb.Append("_T: ARRAY[0..");
				sb.Append(nTappets - 1);
				sb.Append("] OF SMC_CAMTappet := [\n");

				for (int ii = 0; ii < _TappetTracks.Count; ii++)
				{
					ICAMTappetTrack ctt = (ICAMTappetTrack)_TappetTracks[ii];
					for (int jj = 0; jj < ctt.NumberOfTappets; jj++)
					{
						ICAMTappet ct = ctt.GetTappet(jj);

						// Dual Action
						if(ct.NegativePass.ActionType == ct.PositivePass.ActionType) // Negative == Positive
						{
							switch(ct.NegativePass.ActionType)
							{
								case CAMTappetActionType.A: AddTappetDeclarationSnippet(sb, conv, ctt.ID, ct.X, 1, 0, --nTappets == 0); break; // CTS_MATURE, CAS_A
								case CAMTappetActionType.B: AddTappetDeclarationSnippet(sb, conv, ctt.ID, ct.X, 1, 1, --nTappets == 0); break; // CTS_MATURE, CAS_B
								case CAMTappetActionType.C: AddTappetDeclarationSnippet(sb, conv, ctt.ID, ct.X, 1, 2, --nTappets == 0); break; // CTS_MATURE, CAS_C
							}
						}
						// Single Action
						else
						{
							// Negative
							switch(ct.NegativePass.ActionType)
							{
								case CAMTappetActionType.A: AddTappetDeclarationSnippet(sb, conv, ctt.ID, ct.X, 2, 0, --nTappets == 0); break; // CTS_LOWER, CAS_A
								case CAMTappetActionType.B: AddTappetDeclarationSnippet(sb, conv, ctt.ID, ct.X, 2, 1, --nTappets == 0); break; // CTS_LOWER, CAS_B
								case CAMTappetActionType.C: AddTappetDeclarationSnippet(sb, conv, ctt.ID, ct.X, 2, 2, --nTappets == 0); break; // CTS_LOWER, CAS_C
							}

							// Positive
							switch(ct.PositivePass.ActionType)
							{
								case CAMTappetActionType.A: AddTappetDeclarationSnippet(sb, conv, ctt.ID, ct.X, 0, 0, --nTappets == 0); break; // CTS_RAISE, CAS_A
								case CAMTappetActionType.B: AddTappetDeclarationSnippet(sb, conv, ctt.ID, ct.X, 0, 1, --nTappets == 0); break; // CTS_RAISE, CAS_B
								case CAMTappetActionType.C: AddTappetDeclarationSnippet(sb, conv, ctt.ID, ct.X, 0, 2, --nTappets == 0); break; // CTS_RAISE, CAS_C
							}
						}
					}
				}
			}
			#endregion
        }
		
		/// <summary>
		/// Samples the slave value at evenly spaced master positions. The type name carries the
		/// point count and suffix _1, for example SMC_CAMTable_LREAL_5_1. InvariantCulture keeps a
		/// decimal point in the range values whatever the UI culture.
		/// </summary>
		private void SerializeXTable(string stObjectName, StringBuilder sb, IConverterToIEC conv)
		{
			sb.Append(stObjectName);
			if(APEnvironment.CompilerVersionMgr.CompilerVersionGreaterEq(3,5,0,0))
			{
				sb.Append("_A: SMC_CAMTable_LREAL_");
			}
			else
			{
				sb.Append("_A: SMC_CAMTable_REAL_");
			}
			sb.Append(Properties.Points);
			sb.Append("_1 := (\r\n\t\t");
			sb.AppendFormat(CultureInfo.InvariantCulture, "fEditorMasterMin := {0}, fEditorMasterMax := {1},", Dimension.dMasterStart, Dimension.dMasterEnd);
			sb.AppendFormat(CultureInfo.InvariantCulture, "fTableMasterMin := {0}, fTableMasterMax := {1},\r\n\t\t", Dimension.dMasterStart, Dimension.dMasterEnd);
			sb.AppendFormat(CultureInfo.InvariantCulture, "fEditorSlaveMin := {0}, fEditorSlaveMax := {1},", Dimension.dSlaveStart, Dimension.dSlaveEnd);
			sb.AppendFormat(CultureInfo.InvariantCulture, "fTableSlaveMin := {0}, fTableSlaveMax := {1},\r\n\t\tTable :=[\r\n", Dimension.dSlaveStart, Dimension.dSlaveEnd);

			// Example: master range 0..360 with 5 points gives a step of 360/4 = 90, so samples
			// fall at 0, 90, 180, 270 and 360.
			double dStep = (Dimension.dMasterEnd - Dimension.dMasterStart)  / (Properties.Points - 1);
			for (int ii = 0; ii < Properties.Points; ++ii )
			{
				sb.Append("\t\t\t");
				// Math.Min keeps floating-point build-up from pushing the last sample past
				// dMasterEnd, where CalcSlaveValue might find no segment and return 0.
				double dMaster = Math.Min(Dimension.dMasterStart + ii * dStep, Dimension.dMasterEnd);

				sb.Append(conv.GetReal(CalcSlaveValue(dMaster), TypeClass.Lreal));
				if (ii == Properties.Points - 1)
					sb.Append("]);\n");
				else
					sb.Append(",\n");

			}
		}

		/// <summary>
		/// Same sampling as SerializeXTable, but each entry is a [master, slave] pair and the type
		/// name ends in _2.
		/// </summary>
		private void SerializeXYTable(string stObjectName, StringBuilder sb, IConverterToIEC conv)
		{
			sb.Append(stObjectName);
			if(APEnvironment.CompilerVersionMgr.CompilerVersionGreaterEq(3,5,0,0))
			{
				sb.Append("_A: SMC_CAMTable_LREAL_");
			}
			else
			{
				sb.Append("_A: SMC_CAMTable_REAL_");
			}
			sb.Append(Properties.Points);
			sb.Append("_2 := (\r\n\t\t");
			sb.AppendFormat(CultureInfo.InvariantCulture, "fEditorMasterMin := {0}, fEditorMasterMax := {1},", Dimension.dMasterStart, Dimension.dMasterEnd);
			sb.AppendFormat(CultureInfo.InvariantCulture, "fTableMasterMin := {0}, fTableMasterMax := {1},\r\n\t\t", Dimension.dMasterStart, Dimension.dMasterEnd);
			sb.AppendFormat(CultureInfo.InvariantCulture, "fEditorSlaveMin := {0}, fEditorSlaveMax := {1},", Dimension.dSlaveStart, Dimension.dSlaveEnd);
			sb.AppendFormat(CultureInfo.InvariantCulture, "fTableSlaveMin := {0}, fTableSlaveMax := {1},\r\n\t\tTable :=[\r\n", Dimension.dSlaveStart, Dimension.dSlaveEnd);

			double dStep = (Dimension.dMasterEnd - Dimension.dMasterStart)  / (Properties.Points - 1);
			for (int ii = 0; ii < Properties.Points; ++ii )
			{
				double dMaster = Math.Min(Dimension.dMasterStart + ii * dStep, Dimension.dMasterEnd);

				sb.Append("\t\t\t[");
				sb.Append(conv.GetReal(dMaster, TypeClass.Lreal));
				sb.Append(", ");
				sb.Append(conv.GetReal(CalcSlaveValue(dMaster), TypeClass.Lreal));
				if (ii == Properties.Points - 1)
					sb.Append("]]);\n");
				else
					sb.Append("],\n");

			}
		}

		/// <summary>
		/// The required version is the highest one any segment reports. Segments without
		/// ICamSegmentLanguageModel are skipped, and with none left the result is 0.0.0.0.
		/// </summary>
		private Version GetMinSoftmotionVersion()
		{
			if (Properties.CompileType == CAMCompileType.CompileIntoSMCElrevia)
			{
				Version minVersion = new Version(0,0,0,0);
				foreach (object o in _Segments)
				{
					ICamSegmentLanguageModel clm = o as ICamSegmentLanguageModel;
					if (clm != null)
					{
						Version use = clm.GetMinSoftmotionVersion();
						if (use > minVersion)
							minVersion = use;
					}
				}
				return minVersion;
			}
			else
				return new Version(0,0,0,0);
		}

		/// <summary>
		/// Builds the XYVA point list from segment end points. A point equal to the one just added
		/// is dropped, so the point shared by two neighbouring segments appears once. For a
		/// non-vertical line segment, a copy of each end with the line's own slope and zero
		/// acceleration is added when that end's stored V or A differ. Example: a line from (0,0)
		/// to (120,60) has slope 0.5; a start point with V = 1 yields (0,0,1,...) followed by
		/// (0,0,0.5,0,0).
		/// </summary>
		private IList<ICAMPoint> InsertPointsForLineSegments()
		{
			var camPoints = new List<ICAMPoint>();
			foreach (ICAMSegment segment in _Segments)
			{
				AddPointIfDifferent(camPoints, segment.StartPoint);
				if (segment.Type == CAMSegmentType.Line && segment.EndPoint.X != segment.StartPoint.X)
				{
					double dX = segment.EndPoint.X - segment.StartPoint.X;
					double dV = (segment.EndPoint.Y - segment.StartPoint.Y) / dX;
					if (segment.StartPoint.A != 0.0 || ! CloseRel(segment.StartPoint.V, dV, 1e-7))
						camPoints.Add(new CAMPoint(segment.StartPoint.X, segment.StartPoint.Y, dV, 0, 0));
					if (segment.EndPoint.A != 0.0 || ! CloseRel(segment.EndPoint.V, dV, 1e-7))
						camPoints.Add(new CAMPoint(segment.EndPoint.X, segment.EndPoint.Y, dV, 0, 0));
				}
				AddPointIfDifferent(camPoints, segment.EndPoint);
			}
			return camPoints;
		}

		/// <summary>
		/// Relative comparison. Example: 1.0 and 1.0000001 differ by 1e-7, which is within 1e-7 *
		/// 1.0000001, so they count as close. Two zeros compare as 0 &lt;= 0 and are also close.
		/// </summary>
		private static bool CloseRel(double d1, double d2, double dEps)
		{
			return Math.Abs(d1 - d2) <= dEps * Math.Max(Math.Abs(d1), Math.Abs(d2));
		}

		private static void AddPointIfDifferent(IList<ICAMPoint> points, ICAMPoint cp)
		{
			if (points.Count == 0 || ! PointEq(cp, points[points.Count - 1]))
				points.Add(cp);
		}

		/// <summary>
		/// Exact comparison of X, Y, V and A; J is not compared.
		/// </summary>
		private static bool PointEq(ICAMPoint cp1, ICAMPoint cp2)
		{
			return cp1.X == cp2.X && cp1.Y == cp2.Y && cp1.V == cp2.V && cp1.A == cp2.A;
		}

		private static void SerializeXYVAPoints(string stObjectName, IList<ICAMPoint> points, StringBuilder sb, IConverterToIEC conv)
		{
			int nPoints = points.Count;
			sb.Append(stObjectName);
			sb.Append("_A: ARRAY[0..");
			sb.Append(nPoints - 1);
			sb.Append("] OF SMC_CAMXYVA := [\n");

			for (int ii = 0; ii < nPoints; ii++)
			{
				ICAMPoint cp = points[ii];
				sb.Append("\t(dX := ");
				sb.Append(conv.GetReal(cp.X, TypeClass.Lreal));
				sb.Append(", dY := ");
				sb.Append(conv.GetReal(cp.Y, TypeClass.Lreal));
				sb.Append(", dV := ");
				sb.Append(conv.GetReal(cp.V, TypeClass.Lreal));
				sb.Append(", dA := ");
				sb.Append(conv.GetReal(cp.A, TypeClass.Lreal));
				if (ii == nPoints - 1)
					sb.Append(")];\n");
				else
					sb.Append("),\n");
			}
		}


		/// <summary>
		/// Every segment must implement ICamSegmentLanguageModel, because the cast inside the
		/// Select throws for any that does not. Each segment writes its own initializer for the
		/// given SoftMotion version.
		/// </summary>
		private static void SerializeSegments(string stObjectName, IEnumerable<ICAMSegment2> segments, StringBuilder sb, Version smVersion)
		{
			sb.Append(stObjectName);
			sb.Append("_A: ARRAY[0..");
			sb.Append(segments.Count() - 1);
			sb.Append("] OF SMC_CAM_SEGMENT := [\n\t");
			sb.Append(string.Join(",\n\t", segments.Select(s => ((ICamSegmentLanguageModel) s).GetLanguageModel(smVersion))));
			sb.Append("];\n");
		}

		private string GetImplementationSnippet()
		{
			CheckContinuity();

			StringBuilder sb = new StringBuilder();

			if (APEnvironment.CompilerVersionMgr.CompilerVersionGreaterEq(3,4,0,0))
			{
				sb.AppendFormat("\r\n{{IF defined(pou:SMC_CAM_OBJECTMANAGER)}}\r\ng_CAMManager.Register(ADR({0}));\r\n{{END_IF}}\r\n", _metaObject.Name);
			}
			
			return sb.ToString();
		}

		#region Check Relationships
		/// <summary>
		/// Any child object fails with 1 before the parent is looked at; a rejected parent gives
		/// -1; 0 means both are acceptable.
		/// </summary>
		public int CheckRelationships(IObject parentObject, IObject[] childObjects)
		{
			if (childObjects.Length != 0)
				return 1;

			if (!AcceptsParentObject(parentObject))
				return -1;

			return 0;
		}
		#endregion

		#region Naming
		public bool CanRename
		{
			get { return true; }
		}

		public bool AcceptsParentObject(IObject parentObject)
		{
			return Common.AcceptsParentObject(parentObject);
		}

		public bool AcceptsTopLevel(int nProjectHandle)
		{
			return Common.AcceptsTopLevel(nProjectHandle);
		}

		public bool AcceptsChildObject(Type childObjectType)
		{
			return false;
		}
		#endregion


		#region ICAMObject Members
		/// <summary>
		/// Segments and tappet tracks are cloned one by one, so an editor working on the returned
		/// content does not change this object's lists or their elements.
		/// </summary>
		public ICAMDataContent GetCAMDataContent()
		{
			ArrayList distinctSegments = new ArrayList(_Segments.Count);
			foreach (ICAMSegment cs in _Segments)
			{
				distinctSegments.Add(((ICloneable)cs).Clone());
			}

			ArrayList distinctTracks = new ArrayList(_TappetTracks.Count);
			foreach(ICAMTappetTrack ctt in _TappetTracks)
			{
				distinctTracks.Add(((ICloneable)ctt).Clone());
			}

			return new CAMDataContent((string) _Name.Clone(),
									  (CAMArea) ((GenericObject) _Dimension).Clone(),
				                      _Periodic,
				                      _Period,
				                      distinctSegments, 
				                      _ContinuityRequirements,
				                      distinctTracks,
				                      _Properties
				);
		}
		
		/// <summary>
		/// Needs a CAMDataContent; the casts throw for any other ICAMDataContent. ArrayList.Clone
		/// copies only the list, so the segment and track objects stay shared with cdc. The name is
		/// not copied.
		/// </summary>
		public void SetCAMDataContent(ICAMDataContent cdc)
		{
			_Dimension = (CAMArea)((GenericObject)((CAMDataContent)cdc)._Dimension).Clone();
			_Periodic = ((CAMDataContent)cdc)._Periodic;
			_Period = ((CAMDataContent)cdc)._Period;
			_Segments = (ArrayList)((CAMDataContent)cdc)._Segments.Clone();
			_ContinuityRequirements = ((CAMDataContent)cdc)._ContinuityRequirements;
			_TappetTracks = (ArrayList)((CAMDataContent)cdc)._TappetTracks.Clone();
			_Properties = (CAMProperty)((GenericObject)((CAMDataContent)cdc)._Properties).Clone();
		}

		/// <summary>
		/// Reads the meta object's name, so it needs MetaObject to be set; the setter ignores its
		/// value.
		/// </summary>
		public string Name
		{
			get
			{
				return _metaObject.Name;
			}

			set
			{}
		}

		public ICAMArea Dimension
		{
			get
			{
				return _Dimension;
			}
			set
			{
				_Dimension = (CAMArea) value;
			}
		}

		public bool Periodic
		{
			get
			{
				return _Periodic;
			}

			set

			{
				_Periodic = value;
			}
		}

		public double Period
		{
			get
			{
				return _Period;
			}
			
			set
			{
				_Period = value;
			}
		}

		public ICAMProperty2 Properties
		{
			get
			{
				return _Properties;
			}
		}

		#region Table calculation
		/// <summary>
		/// Returns the slave position of the first segment containing x, or 0 when no segment
		/// contains x. The three methods below handle velocity, acceleration and jerk the same way.
		/// </summary>
		public double CalcSlaveValue(double x)
		{
			ICAMSegment cs = GetSegmentWithPoint(x);
			double v = 0;
			if(cs != null)
			{
				v = cs.GetY(x);
			}
			return v;
		}

		public double CalcVelValue(double x)
		{
			ICAMSegment cs = GetSegmentWithPoint(x);
			double v = 0;
			if(cs != null)
			{
				v = cs.GetV(x);
			}
			return v;
		}

		public double CalcAccValue(double x)
		{
			ICAMSegment cs = GetSegmentWithPoint(x);
			double v = 0;
			if(cs != null)
			{
				v = cs.GetA(x);
			}
			return v;
		}

		public double CalcJerkValue(double x)
		{
			ICAMSegment cs = GetSegmentWithPoint(x);
			double v = 0;
			if(cs != null)
			{
				v = cs.GetJ(x);
			}
			return v;
		}
		#endregion

		/// <summary>
		/// A segment can take a split point only if it is wider than 2e-6, so the point can sit at
		/// least _cEpsilon from each end.
		/// </summary>
		private bool CanBeSplit(double left, double right)
		{
			return right - left > 2 * _cEpsilon;
		}

		private bool CanBeSplit(ICAMPoint left, ICAMPoint right)
		{
			return CanBeSplit(left.X, right.X);
		}

		private bool CanBeSplit(ICAMSegment segment)
		{
			return CanBeSplit(segment.StartPoint.X, segment.EndPoint.X);
		}

		private void LimitXValue(ICAMPoint point, double xMin, double xMax)
		{
			// Clamps X into [xMin + eps, xMax - eps]. Example: on a 0..120 segment, X = 0 becomes
			// 0.000001 and X = 130 becomes 119.999999.
			point.X = Math.Min(Math.Max(point.X, xMin + _cEpsilon), xMax - _cEpsilon);
		}

		private void LimitXValue(ICAMPoint point, ICAMSegment segment)
		{
			LimitXValue(point, segment.StartPoint.X, segment.EndPoint.X);
		}

		private void LimitXValue(ICAMPoint point, ICAMPoint left, ICAMPoint right)
		{
			LimitXValue(point, left.X, right.X);
		}

		/// <summary>
		/// Clamps Y into the slave range and reports whether clamping was needed. Example: Y = 400
		/// in a 0..360 range becomes 360 and returns true.
		/// </summary>
		private bool LimitYValue(ICAMPoint point)
		{
			bool bLimited = point.Y < _Dimension.dSlaveStart || point.Y > _Dimension.dSlaveEnd;
			point.Y = Math.Min(Math.Max(point.Y, _Dimension.dSlaveStart), _Dimension.dSlaveEnd);
			return bLimited;
		}

		/// <summary>
		/// Smoothing one bound can upset its neighbours, so whole passes repeat until one changes
		/// nothing. Because iNumTries is compared before it is increased, at most
		/// MAX_NUM_DEGREES_OF_FREEDOM + 1 passes run.
		/// </summary>
		private void SmoothTable()
		{
			int iNumTries = 0;
			bool bAnyChanged;
			do
			{
				bAnyChanged = false;
				foreach (ICamBound bound in Bounds())
				{
					if (!bound.IsSmooth())
					{
						bound.Smooth();
						bAnyChanged = true;
					}
				}
				if (!bAnyChanged)
					break;
			} while (iNumTries++ < CAMPoint.MAX_NUM_DEGREES_OF_FREEDOM);

			Debug.Assert(!bAnyChanged);
		}

		/// <summary>
		/// The two halves take the old segment's place at the same index, so the list stays sorted
		/// by master value.
		/// </summary>
		private void SplitSegment(ICAMSegment segment, ICAMPoint splitPoint)
		{
			var segLeft = segment.WithBounds(segment.StartPoint, splitPoint);
			var segRight = segment.WithBounds(splitPoint, segment.EndPoint);

			int index = _Segments.IndexOf(segment);
			_Segments.Remove(segment);
			_Segments.Insert(index, segLeft);
			_Segments.Insert(index + 1, segRight);
		}

		private ICAMPoint CreateValidSplitPoint(ICAMSegment segment, double X, double Y, double V, double A, double J)
		{
			var p = new CAMPoint(X, Y, V, A, J);
			LimitYValue(p);
			LimitXValue(p, segment);
			return p;
		}

		/// <summary>
		/// Returns false and changes nothing when no segment contains X or that segment is too
		/// narrow. Otherwise the point is clamped inside the segment and the slave range, the
		/// segment is split there, and the table is smoothed.
		/// </summary>
		public bool InsertPoint(double X, double Y, double V, double A, double J)
		{
			ICAMSegment cs = GetSegmentWithPoint(X);
			var segmentToSplit = cs;
			if (segmentToSplit == null || !CanBeSplit(segmentToSplit))
				return false;

			ICAMPoint splitPoint = CreateValidSplitPoint(segmentToSplit, X, Y, V, A, J);
			SplitSegment(segmentToSplit, splitPoint);

			SmoothTable();
			return true;
		}

		/// <summary>
		/// The index advances only when nothing was removed, because RemoveAt moves the next
		/// segment into slot i.
		/// </summary>
		private bool RemoveSegmentsOutsideOfCamArea()
		{
			bool bChanged = false;
			for (int i = 0; i < NumberOfSegments; )
			{
				if (!Segments(i).OverlapsWith(Dimension))
				{
					_Segments.RemoveAt(i);
					bChanged = true;
				}
				else
					i++;
			}
			return bChanged;
		}

		/// <summary>
		/// Tappets on the area limits are kept, because the test is strict. After a deletion j
		/// steps back to revisit the shifted tappet. A track left empty is removed, and i steps
		/// back when the removal succeeds.
		/// </summary>
		private bool RemoveTappetsOutsideOfCamArea()
		{
			bool bChanged = false;
			for (int i = 0; i < NumberOfTappetTracks; i++ )
			{
				var track = GetTappetTrack(i);
				for (int j = 0; j < track.NumberOfTappets; j++)
				{
					var tappet = track.GetTappet(j);
					if (tappet.X < Dimension.dMasterStart || tappet.X > Dimension.dMasterEnd)
					{
						track.DeleteTappet(j);
						j--;
						bChanged = true;
					}
				}
				if (track.NumberOfTappets == 0 && DeleteTappetTrack(track.ID))
					i--;
			}
			return bChanged;
		}

		/// <summary>
		/// If every segment fell outside the new area, one fifth-order segment is rebuilt from
		/// (masterStart, slaveStart) to (masterEnd, slaveEnd) with zero V, A and J. Otherwise only
		/// the master values of the outer points move to the area limits, and the rest of the saved
		/// old end points is kept.
		/// </summary>
		private void SetNewStartAndEndBound(ICAMPoint oldStartPoint, ICAMPoint oldEndPoint)
		{
			if (NumberOfSegments == 0)
			{
				var segment = new CAMSegPoly5();
				segment.SetPoints(new CAMPoint(Dimension.dMasterStart, Dimension.dSlaveStart, 0d, 0d, 0d),
					new CAMPoint(Dimension.dMasterEnd, Dimension.dSlaveEnd, 0d, 0d, 0d));
				_Segments.Add(segment);
			}
			else
			{
				var newStartPoint = CamPointExtensions.WithMasterValue(oldStartPoint, Dimension.dMasterStart);
				Segments().First().SetStartPoint(newStartPoint);

				var newEndPoint = CamPointExtensions.WithMasterValue(oldEndPoint, Dimension.dMasterEnd);
				Segments().Last().SetEndPoint(newEndPoint);
			}
		}

		private bool CamTableLimitYRange()
		{
			bool bChanged = false;
			for (int i = 0; i < NumberOfSegments; i++)
			{
				// The end points are changed on copies and written back with SetPoints, even when
				// neither was clamped.
				var startPoint = Segments(i).StartPoint.Copy();
				var endPoint = Segments(i).EndPoint.Copy();
				bChanged |= LimitYValue(startPoint);
				bChanged |= LimitYValue(endPoint);
				Segments(i).SetPoints(startPoint, endPoint);
			}
			return bChanged;
		}

		/// <summary>
		/// Returns false without changes for an empty table. The outer end points are copied before
		/// removal, because removing segments can drop the segments that held them, and
		/// SetNewStartAndEndBound needs their values. The Y clamp runs after the ends are reset, so
		/// it covers the rebuilt end points too.
		/// </summary>
		public bool CheckDimension()
		{
			if (NumberOfSegments == 0)
				return false;

			ICAMPoint oldStartPoint = StartPoint.Copy();
			ICAMPoint oldEndPoint = EndPoint.Copy();

			// The outside value of the first and last point will be cut off
			bool bChanged = RemoveSegmentsOutsideOfCamArea();
			// set new bounds
			SetNewStartAndEndBound(oldStartPoint, oldEndPoint);
			// Y value
			bChanged |= CamTableLimitYRange();
			// trackpoints
			bChanged |= RemoveTappetsOutsideOfCamArea();

			SmoothTable();
			return bChanged;
		}

		/// <summary>
		/// Only the start bound joins the last segment to the first, so it is the only bound
		/// smoothed here. Non-periodic tables and a zero period are left alone.
		/// </summary>
		public bool CheckPeriod()
		{
			if (Periodic && Period != 0)
			{
				var startBound = Bound(0);
				if (!startBound.IsSmooth())
				{
					startBound.Smooth();
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns the bound index nearest to x. Example: x = 200 inside segment 120..240 is 80
		/// from the start and 40 from the end, so the result is i + 1. A tie goes to the start. It
		/// throws if x lies within the area but no segment contains it.
		/// </summary>
		private int GetClosestBoundaryIndex(double x)
		{
			if (x <= Dimension.dMasterStart)
				return 0;
			if (x >= Dimension.dMasterEnd)
				return NumberOfSegments;

			for (int i = 0; i < NumberOfSegments; i++)
			{
				var segment = Segments(i);
				if (segment.IsInside(x))
				{
					return Math.Abs(segment.StartPoint.X - x) > Math.Abs(segment.EndPoint.X - x) ? i + 1 : i;
				}
			}
			throw new ArgumentException("Internal error: x is not inside a segment");
		}

		/// <summary>
		/// The nearest bound must also match cp according to IsEqualTo; a point lying close to a
		/// bound without matching it gives -1.
		/// </summary>
		public int GetIndexOfPoint(ICAMPoint cp)
		{
			if (NumberOfSegments == 0)
				return -1;

			int i = GetClosestBoundaryIndex(cp.X);
			if (!Bound(i).IsEqualTo(cp))
				return -1;
			return i;
		}

		/// <summary>
		/// N segments share N+1 bound points; no segments means no points at all, rather than 1.
		/// </summary>
		public int NumberOfPoints
		{
			get
			{
				if (NumberOfSegments > 0)
					return NumberOfSegments + 1;
				return 0;
			}
		}

		public int GetIndexOfSegment(ICAMSegment cs)
		{
			return Segments().IndexOf((ICAMSegment2) cs);
		}

		public int NumberOfSegments
		{
			get
			{
				if (_Segments == null)
					return 0;
				else
					return _Segments.Count;
			}
		}

		public ICAMSegment GetSegmentWithPoint(double x)
		{
			return Segments().FirstOrDefault(segment => segment.IsInside(x));
		}

		public ICAMSegment GetSegment(int n)
		{
			if (n < 0 || n >= NumberOfSegments)
				return null;
			return (ICAMSegment) _Segments[n];
		}

		public ICAMPoint GetPoint(int n)
		{
			if (n < 0 || n >= NumberOfPoints)
				return null;
			return Bound(n).GetPoint();
		}

		/// <summary>
		/// Rounds x to the nearest bound and returns that bound's point; x beyond either end of the
		/// area maps to the first or last bound.
		/// </summary>
		public ICAMPoint GetClosestPoint(double x)
		{
			return Bound(GetClosestBoundaryIndex(x)).GetPoint();
		}

		/// <summary>
		/// Mutates point in place. The ends snap to the area limits. An inner point is clamped
		/// between the start of the left segment and the end of the right one, and it fails only
		/// when that span is too narrow. Y is clamped in every case, even when the method returns
		/// false.
		/// </summary>
		private bool TransformToValidBoundPoint(int boundIndex, ICAMPoint point)
		{
			bool bCanBeAdjusted;
			if (boundIndex == 0) // left end
			{
				point.X = Dimension.dMasterStart;
				bCanBeAdjusted = true;
			}
			else if (boundIndex == NumberOfPoints - 1) // right end
			{
				point.X = Dimension.dMasterEnd;
				bCanBeAdjusted = true;
			}
			else
			{
				var pointLeft = Segments(boundIndex - 1).StartPoint;
				var pointRight = Segments(boundIndex).EndPoint;
				bCanBeAdjusted = CanBeSplit(pointLeft, pointRight);
				if (bCanBeAdjusted)
					LimitXValue(point, pointLeft, pointRight);
			}
			LimitYValue(point);
			return bCanBeAdjusted;
		}

		/// <summary>
		/// The caller's point object is adjusted before it is applied, so its X and Y may differ
		/// afterwards. An index of -1 from GetIndexOfPoint fails the range check below.
		/// </summary>
		public bool ModifyPoint(int n, ICAMPoint point)
		{
			if (n < 0 || n >= NumberOfPoints)
				return false;

			bool bAdjusted = TransformToValidBoundPoint(n, point);
			if (bAdjusted)
			{
				Bound(n).SetPoint(point);
				SmoothTable();
			}
			return bAdjusted;
		}

		public bool ModifyPoint(ICAMPoint pOrig, ICAMPoint pNew)
		{
			return ModifyPoint(GetIndexOfPoint(pOrig), pNew);
		}

		/// <summary>
		/// The new segment takes its end points from the segment it replaces, so only the curve
		/// type changes and the point positions stay.
		/// </summary>
		public bool ModifySegment(int n, ICAMSegment segment)
		{
			if (n < 0 || n >= NumberOfSegments)
				return false;

			var newSegment = segment.WithBoundsFrom(Segments(n));
			_Segments.RemoveAt(n);
			_Segments.Insert(n, newSegment);

			SmoothTable();
			return true;
		}

		public ICAMSegmentManager CAMSegmentManager
		{
			get { return s_csm; }
		}

		/// <summary>
		/// Tests bit iOrder of the mask. Example: the default 7 gives true for orders 0 to 2 and
		/// false for 3; SetContinuityRequirement(3, true) makes the mask 15.
		/// </summary>
		public bool GetContinuityRequirement(int iOrder)
		{
			return (_ContinuityRequirements & (1 << iOrder)) != 0;
		}
		public void SetContinuityRequirement(int iOrder, bool value)
		{
			uint bit = 1;
			bit <<= iOrder;
			if (value)
				_ContinuityRequirements |= bit;
			else
				_ContinuityRequirements &= ~bit;
		}

		/// <summary>
		/// End points and unknown points cannot be deleted. The two segments meeting at the point
		/// are merged into one spanning both, which copies the segment with more degrees of
		/// freedom; a tie keeps the right one's type. Index nIndex is removed before nIndex - 1, so
		/// the first removal does not shift the second.
		/// </summary>
		private bool DeleteBound(ICAMPoint boundPoint)
		{
			int nIndex = GetIndexOfPoint(boundPoint);
			if (nIndex == -1 || nIndex == 0 || nIndex == NumberOfPoints - 1)
				return false;

			ICAMSegment leftSegment = Segments(nIndex - 1);
			ICAMSegment rightSegment = Segments(nIndex);
			ICAMSegment newSegment = leftSegment.HasMoreDegreesOfFreedomThan(rightSegment)
				? leftSegment.WithBounds(leftSegment.StartPoint, rightSegment.EndPoint)
				: rightSegment.WithBounds(leftSegment.StartPoint, rightSegment.EndPoint);

			_Segments.RemoveAt(nIndex); // remove the segments
			_Segments.RemoveAt(nIndex - 1);
			_Segments.Insert(nIndex - 1, newSegment); // add new segment

			SmoothTable();
			return true;
		}

		/// <summary>
		/// Only the first track holding the tappet is changed; a track left without tappets is
		/// removed through DeleteObject.
		/// </summary>
		private bool DeleteTappet(ICAMTappet ct)
		{
			foreach(ICAMTappetTrack ctt in _TappetTracks)
			{
				if(ctt.GetIndexOfTappet(ct) != -1)
				{
					ctt.DeleteTappet(ct);
					if(ctt.NumberOfTappets == 0)
						DeleteObject(ctt);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Dispatches on the runtime type in order: point, then tappet, then tappet track. Any
		/// other object, or null, returns false.
		/// </summary>
		public bool DeleteObject(Object o)
		{
			if (o == null)
				return false;

			ICAMPoint boundPoint = o as ICAMPoint;
			if (boundPoint != null)
				return DeleteBound(boundPoint);

			ICAMTappet tappet = o as ICAMTappet;
			if (tappet != null)
				return DeleteTappet(tappet);

			if (o is ICAMTappetTrack)
			{
				_TappetTracks.Remove(o);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Starts from 1e10 and keeps the smallest segment minimum. Segments whose getter throws
		/// are skipped, so with no readable segment the starting value is returned. The five
		/// properties below work the same way, using -1e10 for the maxima.
		/// </summary>
		public double MinVelocity
		{
			get
			{
				double dCheck = 1e+10;
				foreach(ICAMSegment2 cs in _Segments)
					try
					{
						dCheck = Math.Min(dCheck, cs.MinV);
					}
					catch{}
				return dCheck;
			
			}
		}

		public double MaxVelocity
		{
			get
			{
				double dCheck = -1e+10;
				foreach(ICAMSegment2 cs in _Segments)
					try
					{
						dCheck = Math.Max(dCheck, cs.MaxV);
					}
					catch{}
				return dCheck;
			}
		}

		public double MinAcceleration
		{
			get
			{
				double dCheck = 1e+10;
				foreach(ICAMSegment2 cs in _Segments)
					try
					{
						dCheck = Math.Min(dCheck, cs.MinA);
					}
					catch{}
				return dCheck;
			}

		}

		public double MaxAcceleration
		{
			get
			{
				double dCheck = -1e+10;
				foreach(ICAMSegment2 cs in _Segments)
					try
					{
						dCheck = Math.Max(dCheck, cs.MaxA);
					}
					catch{}
				return dCheck;
			}
		}

		public double MinJerk
		{
			get
			{
				double dCheck = 1e+10;
				foreach(ICAMSegment2 cs in _Segments)
					try
					{
						dCheck = Math.Min(dCheck, cs.MinJ);
					}
					catch{}
				return dCheck;
			}

		}

		public double MaxJerk
		{
			get
			{
				double dCheck = -1e+10;
				foreach(ICAMSegment2 cs in _Segments)
					try
					{
						dCheck = Math.Max(dCheck, cs.MaxJ);
					}
					catch{}
				return dCheck;
			}
		}
		#region GetTappetTrack... CAM Object = List of Tappet Tracks hat between 0 and n tappet tracks
		public int NumberOfTappetTracks
		{
			get
			{
				return _TappetTracks.Count;
			}
		}

		public ICAMTappetTrack GetTappetTrack(int n)
		{
			if(n < 0 || n > this.NumberOfTappetTracks - 1)
				return null;
			return (ICAMTappetTrack)_TappetTracks[n];
		}

		/// <summary>
		/// Returns the first track with that ID, or null when none has it.
		/// </summary>
		public ICAMTappetTrack GetTappetTrackByID(int iID)
		{
			foreach(ICAMTappetTrack ctt in _TappetTracks)
				if(ctt.ID == iID)
					return ctt;
			return null;
		}

		/// <summary>
		/// Returning right after Remove keeps the foreach from stepping on after the list has
		/// changed.
		/// </summary>
		public bool DeleteTappetTrack(int iID)
		{
			foreach(ICAMTappetTrack ctt in _TappetTracks)
				if(ctt.ID == iID)
				{
					_TappetTracks.Remove(ctt);
					return true;
				}
			return false;
		}

		#endregion GetTappetTrack... CAM Object = List of Tappet Tracks hat between 0 and n tappet tracks
		#region System SettingN
		public bool ShowPropertiesDialog
		{
			get
			{
				return true;
			}
		}
		#endregion

		#region TransferVariables
		/// <summary>
		/// Track IDs stay unique: appending an ID that already exists returns false and adds
		/// nothing.
		/// </summary>
		public bool AppendTappetTrack(int iID)
		{
			if (GetTappetTrackByID(iID) != null)
				return false;

			_TappetTracks.Add(new CAMTappetTrack(iID));
			return true;
		}
		#endregion

		#endregion

		#region ICompileSettings
		public bool ExcludeFromBuildEnabled
		{
			get { return true; }
		}

		public bool ExternalEnabled
		{
			get { return false; }
		}

		public bool EnableSystemCallEnabled
		{
			get { return false; }
		}

		public bool LinkAlwaysEnabled
		{
			get { return false; }
		}

		public bool CompilerDefinesEnabled
		{
			get { return false; }
		}
		#endregion

        #region Check Methods
        /// <summary>
        /// Check Continuity
        /// </summary>
        ///
        private void CheckBoundContinuityY(IList<CAMMessage> messages, ICamBound bound, double tolerance)
        {
            // Each of these four checks runs only when its bit in _ContinuityRequirements is set,
            // and it tests only its own order at the bound. For a bound that fails, a message with
            // the bound point's X and Y is added.
            if ((_ContinuityRequirements & 0x01) > 0 && !bound.IsSmooth(SmoothnessRequirements.CheckOnlyY(tolerance)))
            {
                string stStart = GetContinuityErrorMessage(bound.GetPoint(), "CamPosition");
                messages.Add(new CAMMessage(stStart, Severity.Error));
            }
        }

        private void CheckBoundContinuityV(IList<CAMMessage> messages, ICamBound bound, double tolerance)
        {
            if ((_ContinuityRequirements & 0x02) > 0 && !bound.IsSmooth(SmoothnessRequirements.CheckOnlyV(tolerance)))
            {
                string stStart = GetContinuityErrorMessage(bound.GetPoint(), "CamVelocity");
                messages.Add(new CAMMessage(stStart, Severity.Error));
            }
        }

        private void CheckBoundContinuityA(IList<CAMMessage> messages, ICamBound bound, double tolerance)
        {
            if ((_ContinuityRequirements & 0x04) > 0 && !bound.IsSmooth(SmoothnessRequirements.CheckOnlyA(tolerance)))
            {
                string stStart = GetContinuityErrorMessage(bound.GetPoint(), "CamAcceleration");
                messages.Add(new CAMMessage(stStart, Severity.Error));
            }
        }

        private void CheckBoundContinuityJ(IList<CAMMessage> messages, ICamBound bound, double tolerance)
        {
            if ((_ContinuityRequirements & 0x08) > 0 && !bound.IsSmooth(SmoothnessRequirements.CheckOnlyJ(tolerance)))
            {
                string stStart = GetContinuityErrorMessage(bound.GetPoint(), "CamJerk");
                messages.Add(new CAMMessage(stStart, Severity.Error));
            }
        }

        /// <summary>
        /// Fills the CamContinuityError resource with the point's master and slave values and the
        /// resolved name of the quantity that failed, for example the CamVelocity text.
        /// </summary>
        private string GetContinuityErrorMessage(ICAMPoint point, string camSlaveValueMessageKey)
        {
            return string.Format(APEnvironment.Engine.ResourceManager.GetString(typeof(Strings), "CamContinuityError"), point.X, point.Y, APEnvironment.Engine.ResourceManager.GetString(typeof(Strings), camSlaveValueMessageKey));
        }

        /// <summary>
        /// In periodic mode index 0, the wrap-around bound, is included; otherwise checking starts
        /// at the first inner bound. In both modes the loop stops before index NumberOfSegments.
        /// Earlier messages in the CAM category are cleared first, so only this run's findings
        /// remain.
        /// </summary>
        private void CheckContinuity()
        {
            double tolerance = 0.000001;
            var messages = new List<CAMMessage>();
            int i = Periodic ? 0 : 1; // boundary 0 and n don't get checked if in periodic mode
            for (; i < NumberOfSegments; i++)
            {
                var bound = Bound(i);
                CheckBoundContinuityY(messages, bound, tolerance);
                CheckBoundContinuityV(messages, bound, tolerance);
                CheckBoundContinuityA(messages, bound, tolerance);
                CheckBoundContinuityJ(messages, bound, tolerance);
            }
            APEnvironment.MessageStorage.ClearMessages(CAMMessageCategory.Instance);
            foreach (var msg in messages)
                APEnvironment.MessageStorage.AddMessage(CAMMessageCategory.Instance, msg);
        }
        #endregion

		#region IRefactoringCommandContext Members

		public static Guid TypeGuid
		{
			get
			{
				// Reads the TypeGuid attribute on CAMObject itself, so it returns the same GUID as
				// the attribute above the class.
				TypeGuidAttribute[] ga = (TypeGuidAttribute[]) typeof(CAMObject).GetCustomAttributes(typeof(TypeGuidAttribute), false);
				return ga[0].Guid;
			}
		}

		/// <summary>
		/// A CAM attached to a meta object is offered as a file context identified by its GUID and
		/// name; otherwise it reports no context, with an empty GUID and description.
		/// </summary>
		public RefactoringContextType GetRefactoringContext(out Guid signatureGuid, out string stDescription)
		{
			if (MetaObject != null)
			{
				signatureGuid = MetaObject.ObjectGuid;
				stDescription = MetaObject.Name;
				return RefactoringContextType.contextFile;
			}
			else
			{
				signatureGuid = System.Guid.Empty;
				stDescription = "";
				return RefactoringContextType.contextNone;
			}
		}

		#endregion

		#region ISupportRefactoring Members

		public bool Supports(Type operation)
		{
			// Claims support for the three rename operations only while a meta object is attached;
			// Perform below still returns false for all of them.
			if (typeof(IRefactoringRenameLanguageModelProvidingObjectOperation).IsAssignableFrom(operation)
				|| typeof(IRefactoringRenameSignatureOperation).IsAssignableFrom(operation)
				|| typeof(IRefactoringRenameVariableOperation).IsAssignableFrom(operation))
			{
				return (MetaObject != null);
			}
			else
				return false;
		}

		public bool Perform(RefactoringExecutionPerformerEventArgs refactoringEvent, ICrossRefCollection crossReferences)
		{
			// no automatic renaming at the moment as variables are generated automatically and not entered by hand
			return false;
		}

		#endregion

		#region ICAMSerializable Members

		public bool Serialize(Stream stream)
		{
			return CamWriter.Serialize(stream, _Dimension, _TappetTracks, _Segments);
		}

		/// <summary>
		/// On success it replaces the area, tappet tracks, segments and compile type; other
		/// properties and the periodic flag are kept. For a periodic cam the period is taken from
		/// the slave distance between first and last point. Example: start Y 0 and end Y 360 give
		/// 360. With equal Y values it falls back to the slave range, and if that is also 0, to
		/// 360.
		/// </summary>
		public bool Deserialize(Stream stream)
		{
			ICAMArea dimension;
			ArrayList tappetTracks, segments;
			CAMCompileType compileType;

			if (CamReader.Deserialize(stream, out dimension, out tappetTracks, out segments, out compileType))
			{
				Dimension = dimension;
				_TappetTracks = tappetTracks;
				_Segments = segments;
				_Properties.CompileType = compileType;

				if (Periodic && NumberOfSegments > 0)
				{
					var dPeriod = Math.Abs(StartPoint.Y - EndPoint.Y);
					if (dPeriod == 0.0)
						dPeriod = Dimension.dSlaveEnd - Dimension.dSlaveStart;
					if (dPeriod == 0.0)
						dPeriod = 360.0;
					Period = dPeriod;
				}
				return true;
			}

			return false;
		}

		#endregion
	}
}
