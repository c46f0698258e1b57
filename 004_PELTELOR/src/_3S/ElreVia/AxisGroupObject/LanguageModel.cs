using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Globalization;
using System.Xml;
using _3S.ElreVia.Utilities;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Compiler;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.TaskConfig;

namespace _3S.ElreVia.AxisGroupObject
{
    /// <summary>
    /// Holds no state: all working data lives in locals and in the msgs lists passed between the
    /// checkers, so its methods can run for any number of axis groups in any order.
    /// </summary>
    internal static class LanguageModel
    {
        // bPrecompileInfoComplete must be true to generate a complete AXIS_GROUP_REF_SM3 invokation with parameters.
        public static string CreateAxisGroupLM(IAxisGroupObject ag, bool bPrecompileInfoComplete, Version vSoftMotion)
        {
            List<Msg> msgs = new List<Msg>();

            // The axis group's parent serves as the application. It scopes the kinematic FB lookup
            // and becomes the application-id attribute.
            Guid gdApp = ag.MetaObject.ParentObjectGuid;
            Guid gdAxisGroup = ag.MetaObject.ObjectGuid;

            // Without main kinematics nothing else can be checked. When precompile info is
            // complete, this also means no FB and no instance GVL are written below, only the
            // error GVL.
            if (ag.MainKinematics == null)
            {
                msgs.Add(new Msg(Msg.ESeverity.ERROR, Strings.Err_KinematicsNotConfigured, gdAxisGroup, APLM(AxisGroupPositionPart.MainKin)));
            }
            else
            if (bPrecompileInfoComplete)
            {
                // Both FBs are looked up by name in the application's scanned language model. A
                // tool kinematics that is not configured simply yields null.
                IKinematicFB ikfbMain = GetKinematicFB(gdApp, ag.MainKinematics);
                IKinematicFB ikfbTool = GetKinematicFB(gdApp, ag.ToolKinematics);

                // Checks stop at the first missing FB, because the parameter and axis checks need
                // the FB's inputs and axis names. A configured tool kinematics whose FB is absent
                // is reported separately from having no tool kinematics at all.
                if (ikfbMain == null)
                {
                    msgs.Add(new Msg(Msg.ESeverity.ERROR, String.Format(Strings.Err_KinematicFBNotFound_1, ag.MainKinematics.FBName), gdAxisGroup, APLM(AxisGroupPositionPart.MainKin)));
                }
                else
                if (ag.ToolKinematics != null && ikfbTool == null)
                {
                    msgs.Add(new Msg(Msg.ESeverity.ERROR, String.Format(Strings.Err_KinematicFBNotFound_1, ag.ToolKinematics.FBName), gdAxisGroup, APLM(AxisGroupPositionPart.ToolKin)));
                }
                else
                {
                    // Reached only when every configured kinematics has a resolved FB, so ikfbTool
                    // is null here only if ToolKinematics is null.
                    CheckParameters(ag, ikfbMain, ikfbTool, msgs);
                    CheckAxisMapping(ag, ikfbMain, ikfbTool, msgs);
                }
            }

            // The XML is built into a string. Both writers are disposed by the using blocks after
            // the return value has been read.
            using (StringWriter sw = new StringWriter())
            using (XmlTextWriter xw = new XmlTextWriter(sw))
            {
                // The root element ties the generated code to the application and to the axis
                // group object by their ids.
                xw.WriteStartElement("language-model");
                xw.WriteAttributeString("application-id", XmlConvert.ToString(gdApp));
                xw.WriteAttributeString("object-id", XmlConvert.ToString(gdAxisGroup));

                // Check for IEC Check compliant input assistant propose list
                // (this feature only exists in SoftMotion 4.1 and later)
                string stIntelliSenseAttr = "";
                if (vSoftMotion >= new Version(4, 1, 0, 0))
                {
                    stIntelliSenseAttr = String.Format("{{attribute '{0}' := '{1}'}}", "generated_intellisense_item", Guids.FromType<InputAssistantItemProvider>());
                }

                // Create GVL
                if (!bPrecompileInfoComplete)
                {
                    // not all necessary project infos available => create invokation with default parameters

                    string stDecl = String.Format("{{attribute 'linkalways'}}\n{0}\nVAR_GLOBAL\n    {0}\n    {1} : AXIS_GROUP_REF_SM3 ;\nEND_VAR", stIntelliSenseAttr, GetInstanceName(ag));
                    // The GVL name is the instance name with a fixed prefix. Its id comes from
                    // GetGVLGuid, so one axis group maps to the same GVL id in both branches.
                    LMH.WriteGVL(xw, "AxisGroupGVL_ag" + GetInstanceName(ag), stDecl, GetGVLGuid(gdAxisGroup));
                }
                else
                {
                    // Name of the generated FB type, derived from the instance name. The GVL below
                    // declares the instance with this type.
                    string stFBName = GetFBName(GetInstanceName(ag));

                    // The FB is still generated here when a kinematic FB was not found or a check
                    // failed. The errors recorded above are what report the problem.
                    if (ag.MainKinematics != null)
                    {
                        // Writes the FB type before the GVL so that the GVL can declare an
                        // instance of it.
                        WriteAxisGroupFB(xw, stFBName, ag, gdAxisGroup, msgs);
                        // The instance is initialized with m_id set to the axis group's Id. For
                        // example, Id 3 and instance 'Robot' give 'Robot : _AxisGroupFB_agRobot :=
                        // (m_id:= 3) ;'.
                        string stDecl = String.Format(
                            "{{attribute 'linkalways'}}\n{0}\nVAR_GLOBAL\n    {0}\n    {1} : {2} := (m_id:= {3}) ;\nEND_VAR",
                            stIntelliSenseAttr, GetInstanceName(ag), stFBName, ag.Id);
                        LMH.WriteGVL(xw, "AxisGroupGVL_ag" + GetInstanceName(ag), stDecl, GetGVLGuid(gdAxisGroup));
                    }
                }

                // Create GVL for error messages
                CreateErrorGVL(xw, "_AxisGroupGVL_Error_ag" + GetInstanceName(ag), msgs, Guids.Increase(Guids.Increase(gdAxisGroup)));

                // The error GVL written just before takes the id two Guids.Increase steps from the
                // axis group id. The FB uses the id itself and the instance GVL uses one step.
                // Close flushes the writer before the string is read.
                xw.WriteEndElement();
                xw.Close();
                return sw.ToString();
            }
        }

        private static void CreateErrorGVL(XmlWriter xml, string stName, List<Msg> msgs, Guid gdObj)
        {
            StringBuilder sb = new StringBuilder();
            foreach (Msg msg in msgs)
            {
                sb.AppendFormat("{0}\n", Pragma.Message(msg));
            }

            LMH.WriteGVL(xml, stName, "{attribute 'linkalways'}\nVAR_GLOBAL\n" + sb.ToString() + "\nEND_VAR", gdObj);
        }

        /// <summary>
        /// Fixed prefix plus instance name, so other code can compute the same FB type name. For
        /// example, 'Robot' gives '_AxisGroupFB_agRobot'.
        /// </summary>
        public static string GetFBName(string stAxisGroupName)
        {
            return "_AxisGroupFB_ag" + stAxisGroupName;
        }

        /// <summary>
        /// Id of the instance GVL, one Guids.Increase step from the axis group id.
        /// </summary>
        public static Guid GetGVLGuid(Guid gdAxisGroup)
        {
            return Guids.Increase(gdAxisGroup);
        }

        /// <summary>
        /// Returns null when the kinematics is not configured, which lets callers pass
        /// ToolKinematics without a separate null test.
        /// </summary>
        private static IKinematicFB GetKinematicFB(Guid gdApp, IKinematicsConfig kin)
        {
            if (kin != null)
            {
                return ScanLanguageModel.FindKinematicFB(gdApp, kin.FBName);
            }
            return null;
        }

        /// <summary>
        /// Reads the project handle and ids once, then checks main and tool parameters in that
        /// order, so their messages appear in that order.
        /// </summary>
        private static void CheckParameters(IAxisGroupObject ag, IKinematicFB ikfbMain, IKinematicFB ikfbTool, List<Msg> msgs)
        {
            Guid gdObj = ag.MetaObject.ObjectGuid;
            Guid gdApp = ag.MetaObject.ParentObjectGuid;
            int nProj = ag.MetaObject.ProjectHandle;

            CheckParameters(AxisGroupPositionPart.MainKin, nProj, gdApp, gdObj, ag.MainKinematics, ikfbMain, msgs);
            CheckParameters(AxisGroupPositionPart.ToolKin, nProj, gdApp, gdObj, ag.ToolKinematics, ikfbTool, msgs);
        }

        /// <summary>
        /// Validates each configured parameter value against the FB input of the same name. A
        /// parameter without such an input is an error. An input without a range attribute is not
        /// checked. A value outside the range is an error positioned at the parameter's Id. ikfb
        /// must be non-null whenever kin is non-null, which the caller guarantees.
        /// </summary>
        private static void CheckParameters(AxisGroupPositionPart part, int nProj, Guid gdApp, Guid gdObj, IKinematicsConfig kin, IKinematicFB ikfb, List<Msg> msgs)
        {
            if (kin == null)
            {
                return;
            }

            foreach (IParameterValue param in kin.ParameterValues)
            {
                ParamRange rng;

                IKinematicFBInput input = FindInput(ikfb, param.Name);
                if (input == null)
                {
                    string stMsg = String.Format(Strings.Err_ParamNotFound_2, param.Name, ikfb.GetQualifiedName(nProj, gdApp));
                    msgs.Add(new Msg(Msg.ESeverity.ERROR, stMsg, gdObj, APLM(part, param.Id)));
                }
                else
                if (KinParamRangeAttribute.TryGetValue(input.Variable, out rng))
                {
                    // InRange treats unparsable values as in range, so only values that parse as
                    // literals can fail here.
                    if (!InRange(param.Value, rng))
                    {
                        string stMsg = String.Format(Strings.Err_ParamNotInRange_2, param.Value, rng);
                        msgs.Add(new Msg(Msg.ESeverity.ERROR, stMsg, gdObj, APLM(part, param.Id)));
                    }
                }
            }
        }

        /// <summary>
        /// Encodes a position part, entry id and column into the long position value that Msg
        /// carries. Id and column default to 0 for positions that cover a whole part.
        /// </summary>
        private static long APLM(AxisGroupPositionPart part, UInt32 id = 0, UInt32 col = 0)
        {
            return new AxisGroupPosition(part, id, col).PositionLM;
        }

        /// <summary>
        /// Matches the input's original variable name case-insensitively, so parameter 'Radius'
        /// finds input 'radius'. Returns null when nothing matches.
        /// </summary>
        private static IKinematicFBInput FindInput(IKinematicFB ikfb, string stInputName)
        {
            return Fun.Find<IKinematicFBInput>(delegate(IKinematicFBInput input)
            {
                return LibH.StrEqCI(input.Variable.OrgName, stInputName);
            }, ikfb.Inputs);
        }

        /// <summary>
        /// Returns true when the value parses and respects both bounds, or when it cannot be parsed
        /// at all; a missing bound is not checked. Example: Lower 0 inclusive, Upper 10 exclusive,
        /// value 10. LessEqThan(0, 10, false) is true, then LessEqThan(10, 10, true) has cmp 0 and
        /// returns false, so the value is out of range.
        /// </summary>
        private static bool InRange(string stValue, ParamRange rng)
        {
            ILiteralValue lv;
            if (!KinParamRangeAttribute.TryParseExtLit(stValue, out lv))
            {
                return true;
            }

            // The lower bound is passed first, so the check is bound <= value, or bound < value
            // when exclusive.
            if (rng.Lower != null && !LessEqThan(rng.Lower, lv, rng.LowerExclusive))
            {
                return false;
            }

            if (rng.Upper != null && !LessEqThan(lv, rng.Upper, rng.UpperExclusive))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Evaluates lv1 &lt;= lv2, or lv1 &lt; lv2 when bExclusive. Two integers are compared by
        /// sign first, then as UInt64 or Int64. If either literal is a float, both become Double.
        /// Any other pairing of kinds returns false, which InRange reports as out of range.
        /// </summary>
        private static bool LessEqThan(ILiteralValue lv1, ILiteralValue lv2, bool bExclusive)
        {
            IComparable val1;
            IComparable val2;

            if (IsInt(lv1) && IsInt(lv2))   // Integer type
            {
                // Signs differ only when exactly one value is negative, and that one is smaller.
                // For example, lv1 = -5, lv2 = 3 gives true, while lv1 = 3, lv2 = -5 gives false.
                // Equality is impossible here, so bExclusive does not matter.
                if (GetSign(lv1) != GetSign(lv2))
                {
                    // unsigned always greater than signed
                    return GetSign(lv1) < 0;
                }

                // Both values are non-negative, so a signed literal such as 5 converts to UInt64
                // without loss. Signed 5 against unsigned 10 compares 5 with 10.
                if (GetSign(lv1) >= 0)
                {
                    // unsigned
                    val1 = LiteralToUlong(lv1);
                    val2 = LiteralToUlong(lv2);
                }
                else
                {
                    // signed
                    val1 = LiteralToLong(lv1);
                    // Both values are negative, which only signed literals can be, so
                    // LiteralToLong takes its SignedLong branch for both.
                    val2 = LiteralToLong(lv2);
                }
            }
            else
            if (lv1.KindOf == KindOfLiteral.Float || lv2.KindOf == KindOfLiteral.Float)      // Float type
            {
                // A mixed integer/float pair such as 2 and 2.5 is compared as 2.0 against 2.5.
                val1 = LiteralToReal(lv1);
                val2 = LiteralToReal(lv2);
            }
            else
            {
                return false;
            }

            // CompareTo works because val1 and val2 always hold the same boxed type, chosen
            // together in one branch above.
            int cmp = val1.CompareTo(val2);
            if (!bExclusive)
            {
                return cmp <= 0;
            }
            else
            {
                return cmp < 0;
            }
        }

        private static Int64 LiteralToLong(ILiteralValue lv)
        {
            if (lv.KindOf == KindOfLiteral.Signed)
            {
                return lv.SignedLong;
            }
            return (Int64)(lv.UnsignedLong);
        }

        private static UInt64 LiteralToUlong(ILiteralValue lv)
        {
            if (lv.KindOf == KindOfLiteral.Unsigned)
            {
                return lv.UnsignedLong;
            }
            return (UInt64)(lv.SignedLong);
        }

        /// <summary>
        /// Unsigned literals always count as non-negative. Signed literals are judged by their
        /// SignedLong value, with zero counted as +1.
        /// </summary>
        private static int GetSign(ILiteralValue lv)
        {
            if (lv.KindOf == KindOfLiteral.Unsigned)
            {
                return +1;
            }
            return lv.SignedLong >= 0 ? +1 : -1;
        }

        private static bool IsInt(ILiteralValue lv)
        {
            // Only these two kinds take the integer path in LessEqThan.
            return lv.KindOf == KindOfLiteral.Signed || lv.KindOf == KindOfLiteral.Unsigned;
        }

        private static Double LiteralToReal(ILiteralValue lv)
        {
            // Converts any numeric kind to Double. Every other kind yields 0.
            switch (lv.KindOf)
            {
                case KindOfLiteral.Float: return lv.Float;
                case KindOfLiteral.Signed: return (Double)lv.SignedLong;
                case KindOfLiteral.Unsigned: return (Double)lv.UnsignedLong;
            }
            return 0;
        }

        /// <summary>
        /// First checks that each kinematics maps as many axes as its FB declares. Then checks that
        /// every mapped axis name is non-blank and used only once across main and tool kinematics
        /// together.
        /// </summary>
        private static void CheckAxisMapping(IAxisGroupObject ag, IKinematicFB ikfbMain, IKinematicFB ikfbTool, List<Msg> msgs)
        {
            IEnumerable<Pair<string, IAxisGroupPosition>> mainAxes = GetAxes(AxisGroupPositionPart.MainKinAxis, ag.MainKinematics);
            IEnumerable<Pair<string, IAxisGroupPosition>> toolAxes = GetAxes(AxisGroupPositionPart.ToolKinAxis, ag.ToolKinematics);
            Int32 nNumAxesMainKin = ikfbMain.AxisNames.Count;
            Int32 nNumAxesToolKin = ikfbTool == null ? 0 : ikfbTool.AxisNames.Count;

            // Fun.Count enumerates the lazily built mapping. The message also lists the FB's
            // expected axis names, e.g. 2 mapped against 3 expected with 'A1, A2, A3'.
            if (Fun.Count(mainAxes) != nNumAxesMainKin)
            {
                string stMsg = String.Format(Strings.Err_WrongNumAxes_3, Fun.Count(mainAxes), nNumAxesMainKin, SeqToStr(ikfbMain.AxisNames));
                msgs.Add(new Msg(Msg.ESeverity.ERROR, stMsg, ag.MetaObject.ObjectGuid, APLM(AxisGroupPositionPart.MainKinAxis)));
            }
            if (ikfbTool != null && Fun.Count(toolAxes) != nNumAxesToolKin)
            {
                string stMsg = String.Format(Strings.Err_WrongNumAxes_3, Fun.Count(toolAxes), nNumAxesToolKin, SeqToStr(ikfbTool.AxisNames));
                msgs.Add(new Msg(Msg.ESeverity.ERROR, stMsg, ag.MetaObject.ObjectGuid, APLM(AxisGroupPositionPart.ToolKinAxis)));
            }

            // Keys use the default string comparer, which is case-sensitive, so 'X' and 'x' count
            // as different axes.
            Dictionary<string, IAxisGroupPosition> dictAxes = new Dictionary<string, IAxisGroupPosition>();
            // Main axes come first, so the first occurrence of a name is the one recorded. For
            // example, with main axis 0 'X' and tool axis 0 'X', the tool row gets the ERROR and
            // the main row gets the INFO message.
            foreach (Pair<string, IAxisGroupPosition> axis in Fun.Join(mainAxes, toolAxes))
            {
                if (String.IsNullOrWhiteSpace(axis.first))
                {
                    msgs.Add(new Msg(Msg.ESeverity.ERROR, Strings.Err_MissingAxisMapping, ag.MetaObject.ObjectGuid, axis.second.PositionLM));
                }
                else
                if (dictAxes.ContainsKey(axis.first))
                {
                    msgs.Add(new Msg(Msg.ESeverity.ERROR, Strings.Err_DuplicateAxisMapping, ag.MetaObject.ObjectGuid, axis.second.PositionLM));
                    IAxisGroupPosition posOrig = dictAxes[axis.first];
                    msgs.Add(new Msg(Msg.ESeverity.INFO, Strings.Info_RelatedPos, ag.MetaObject.ObjectGuid, posOrig.PositionLM));
                }
                else
                {
                    dictAxes.Add(axis.first, axis.second);
                }
            }
        }

        /// <summary>
        /// Reports an error for each axis whose device uses the sin² or quadratic_smooth ramp type.
        /// Names that resolve to no device are skipped here. Any exception from the SoftMotion
        /// editor while reading the ramp type is turned into an error message instead of
        /// propagating.
        /// </summary>
        private static void CheckAxisRamptype(IAxisGroupObject ag, string stAxisname, IAxisGroupPosition pos, IList<Msg> msgs)
        {
            IDeviceObject2 dev = Common.FindDeviceObjectByName(ag.MetaObject.ProjectHandle, Common.GetDeviceGuid(ag.MetaObject), stAxisname);
            if (dev == null)
            {
                return;             // don't handle undeclared axis references in this function
            }

            DeviceEditorSoftMotion.IStaticSoftMotionEditor4 iSMEditor = APEnvironment.StaticSoftMotionEditor;
            try
            {
                DeviceEditorSoftMotion.EAxisRampType rt = iSMEditor.GetRampType(dev);
                if (rt == DeviceEditorSoftMotion.EAxisRampType.SIN_SQUARED ||
                    rt == DeviceEditorSoftMotion.EAxisRampType.QUADRATIC_SMOOTH)
                {
                    // Display name of the ramp type for the message. Only these two values reach
                    // this line.
                    string stRampType = rt == DeviceEditorSoftMotion.EAxisRampType.SIN_SQUARED ? "sin²" : "quadratic_smooth";
                    Msg msg = new Msg(Msg.ESeverity.ERROR, String.Format(Strings.Err_UnsupportedRamptype_2, dev.MetaObject.Name, stRampType), ag.MetaObject.ObjectGuid, pos.PositionLM);
                    msgs.Add(msg);
                }
            }
            catch
            {
                Msg msg = new Msg(Msg.ESeverity.ERROR, String.Format(Strings.Err_CannotDetermineRamptype_1, dev.MetaObject.Name), ag.MetaObject.ObjectGuid, pos.PositionRegular);
                msgs.Add(msg);
            }
        }

        /// <summary>
        /// Joins the names with ', ', so A1, A2, A3 gives 'A1, A2, A3'. Foldl1 needs at least one
        /// element, hence the empty check that returns an empty string.
        /// </summary>
        private static string SeqToStr(IEnumerable<string> axisNames)
        {
            if (Fun.IsEmpty(axisNames))
            {
                return "";
            }
            return Fun.Foldl1<string>(axisNames, delegate(string st1, string st2)
            {
                return st1 + ", " + st2;
            });
        }

        #region ---- Implicit calls ----------------------------------------

        /// <summary>
        /// Builds the task-level code for all axis groups of an application. A first pass groups
        /// non-excluded axis groups by bus task and, from SoftMotion 4.1, by planning task,
        /// collecting messages as it goes. A second pass writes two slot functions per bus task and
        /// one planning program per planning task. It passes gdIdCur from writer to writer so each
        /// POU gets its own id, and ends with the error GVL.
        /// </summary>
        public static string CreateImplicitCalls(int nProj, Guid gdApp, Guid gdId, Version vSoftMotion)
        {
            List<Msg> msgs = new List<Msg>();
            // Maps a task id to the axis groups it serves. A list is created only when its first
            // group is added, so every list has at least one entry and Count - 1 below is never
            // negative.
            Dictionary<Guid, IList<IAxisGroupObject>> axisGroups4TaskInit = new Dictionary<Guid, IList<IAxisGroupObject>>();
            Dictionary<Guid, IList<IAxisGroupObject>> axisGroups4PlanningInit = new Dictionary<Guid, IList<IAxisGroupObject>>();
            foreach (IAxisGroupObject ag in OH.SubObjects<IAxisGroupObject>(nProj, gdApp))
            {
                // Excluded groups get neither calls nor checks.
                if (IsExcludedFromBuild(ag))
                {
                    continue;
                }

                // Task init functions
                Guid gdBusTask = DetermineBusTask(ag, msgs);
                // Groups whose bus task could not be determined are left out of the slot
                // functions, and the reason is already in msgs. The ramp type check also runs only
                // for groups that have a bus task.
                if (gdBusTask != Guid.Empty)
                {
                    IList<IAxisGroupObject> listAgs;
                    if (!axisGroups4TaskInit.TryGetValue(gdBusTask, out listAgs))
                    {
                        listAgs = new List<IAxisGroupObject>();
                        axisGroups4TaskInit.Add(gdBusTask, listAgs);
                    }
                    listAgs.Add(ag);

                    foreach (Pair<string, IAxisGroupPosition> axis in GetAxes(ag))
                    {
                        CheckAxisRamptype(ag, axis.first, axis.second, msgs);
                    }
                }

                // Planning task init function
                if (vSoftMotion >= new Version(4, 1, 0, 0))
                {
                    // Guid.Empty here covers three cases: an unset name, an unknown task, and the
                    // sentinel name that suppresses planning calls.
                    Guid gdPlanningTask = DeterminePlanningTask(ag, msgs);
                    if (gdPlanningTask != Guid.Empty)
                    {
                        IList<IAxisGroupObject> listAgs;
                        if (!axisGroups4PlanningInit.TryGetValue(gdPlanningTask, out listAgs))
                        {
                            listAgs = new List<IAxisGroupObject>();
                            axisGroups4PlanningInit.Add(gdPlanningTask, listAgs);
                        }
                        listAgs.Add(ag);

                        // Runs only for groups that will be called from a planning task.
                        CheckPlanningTask(ag, gdPlanningTask, msgs);
                    }
                }
            }

            using (StringWriter sw = new StringWriter())
            using (XmlTextWriter xw = new XmlTextWriter(sw))
            {
                xw.WriteStartElement("language-model");
                xw.WriteAttributeString("application-id", XmlConvert.ToString(gdApp));
                xw.WriteAttributeString("object-id", XmlConvert.ToString(gdId));

                // Running id counter. Each writer uses ids starting at gdIdCur and returns the
                // next one to use.
                Guid gdIdCur = gdId;

                // Task init functions
                foreach (KeyValuePair<Guid, IList<IAxisGroupObject>> pair in axisGroups4TaskInit)
                {
                    // One pair per bus task, each yielding two slot functions.
                    Guid gdBusTask = pair.Key;
                    // Sorting case-insensitively by instance name fixes the order in which the
                    // groups are called within the task, independent of the order of the
                    // sub-objects.
                    IList<IAxisGroupObject> agsSortedByInstName = Fun.Sorted<IAxisGroupObject>(delegate(IAxisGroupObject ag1, IAxisGroupObject ag2) { return LibH.StrCmpCI(GetInstanceName(ag1), GetInstanceName(ag2)); }, pair.Value);
                    gdIdCur = WriteBusInitFuns(xw, nProj, gdBusTask, agsSortedByInstName, gdIdCur, vSoftMotion);
                }

                // Planning task functions
                foreach (KeyValuePair<Guid, IList<IAxisGroupObject>> pair in axisGroups4PlanningInit)
                {
                    Guid gdPlanningTask = pair.Key;
                    IList<IAxisGroupObject> agsSortedByInstName = Fun.Sorted<IAxisGroupObject>(delegate(IAxisGroupObject ag1, IAxisGroupObject ag2) { return LibH.StrCmpCI(GetInstanceName(ag1), GetInstanceName(ag2)); }, pair.Value);
                    // Multicore support of the application changes the l factor written into the
                    // task-model planning program.
                    gdIdCur = WritePlanningInitCode(xw, nProj, gdPlanningTask, agsSortedByInstName, gdIdCur, vSoftMotion, ObjHelper.HasMulticoreSupport(nProj, gdApp));
                }

                // The error GVL's id is one Guids.Increase step past the counter left by the last
                // writer.
                CreateErrorGVL(xw, "_AxisGroupImplicitCallsGVL_Error", msgs, Guids.Increase(gdIdCur));

                xw.WriteEndElement();
                xw.Close();
                return sw.ToString();
            }
        }

        /// <summary>
        /// Asks the language model manager whether the axis group object is excluded from the
        /// build. The cast requires the manager to implement ILanguageModelManager21.
        /// </summary>
        private static bool IsExcludedFromBuild(IAxisGroupObject ag)
        {
            return ((ILanguageModelManager21)APEnvironment.LanguageModelMgr).IsExcludedFromBuild(ag.MetaObject.ProjectHandle, ag.MetaObject.ObjectGuid);
        }

        /// <summary>
        /// Writes the AfterReadInputs and BeforeWriteOutputs functions for one bus task, placed at
        /// task slots 200 and 59900. They use gdIdCur and the following id, and the method returns
        /// the id after those two.
        /// </summary>
        private static Guid WriteBusInitFuns(XmlWriter xml, int nProj, Guid gdBusTask, IList<IAxisGroupObject> ags, Guid gdIdCur, Version vSoftMotion)
        {
            const uint TASK_SLOT_AFTER_READ_INPUTS = 200U;
            const uint TASK_SLOT_BEFORE_WRITE_OUTPUTS = 59900U;

            IMetaObjectStub taskStub = OH.GetStub(nProj, gdBusTask);
            Guid gdCurBefore = gdIdCur;
            Guid gdCurAfter = Guids.Increase(gdCurBefore);

            WriteTaskSlotFun(xml, ags, taskStub.Name, "AfterReadInputs", TASK_SLOT_AFTER_READ_INPUTS, gdBusTask, gdCurBefore, vSoftMotion);
            WriteTaskSlotFun(xml, ags, taskStub.Name, "BeforeWriteOutputs", TASK_SLOT_BEFORE_WRITE_OUTPUTS, gdBusTask, gdCurAfter, vSoftMotion);

            return Guids.Increase(gdCurAfter);
        }

        /// <summary>
        /// Returns the name of the generated global instance: FBInstanceName when the object
        /// implements IAxisGroupObject3, otherwise the object name. Null input throws, since every
        /// generated name depends on this value.
        /// </summary>
        private static string GetInstanceName(IAxisGroupObject axisGroupObj)
        {
            if (axisGroupObj == null)
            {
                throw new ArgumentNullException("axisGroupObj == null");
            }

            if (axisGroupObj is IAxisGroupObject3)
            {
                return ((IAxisGroupObject3)axisGroupObj).FBInstanceName;
            }
            return axisGroupObj.MetaObject.Name;
        }

        /// <summary>
        /// Resolves the planning task by name among the application's tasks. An empty name or an
        /// unknown name adds an error at the planning-task position and returns Guid.Empty. The
        /// sentinel '__DONT_CREATE_PLANNING_CALL__' returns Guid.Empty without an error, so no
        /// planning call is generated. The object must implement IAxisGroupObject2, since the cast
        /// throws otherwise.
        /// </summary>
        private static Guid DeterminePlanningTask(IAxisGroupObject ag, IList<Msg> msgs)
        {
            IAxisGroupTasks axisGroupTasks = ((IAxisGroupObject2)ag).Tasks;
            if (String.IsNullOrEmpty(axisGroupTasks.PlanningTaskName))
            {
                AxisGroupPosition agPos = new AxisGroupPosition(AxisGroupPositionPart.PlanTask, 0, 0);
                long lPosLM = agPos.PositionLM;
                Msg msg = new Msg(Msg.ESeverity.ERROR, String.Format(Strings.Err_PlanningTaskNotSet_1, GetInstanceName(ag)), ag.MetaObject.ObjectGuid, lPosLM);
                msgs.Add(msg);
                return Guid.Empty;
            }

            if (axisGroupTasks.PlanningTaskName == "__DONT_CREATE_PLANNING_CALL__")
            {
                return Guid.Empty;
            }

            int nProj = ag.MetaObject.ProjectHandle;
            Guid gdApp = ag.MetaObject.ParentObjectGuid;
            Guid gdTask = ObjHelper.FindTaskByName(nProj, gdApp, axisGroupTasks.PlanningTaskName);

            if (gdTask == Guid.Empty)
            {
                AxisGroupPosition agPos = new AxisGroupPosition(AxisGroupPositionPart.PlanTask, 0, 0);
                long lPosLM = agPos.PositionLM;
                Msg msg = new Msg(Msg.ESeverity.ERROR, String.Format(Strings.Err_PlanningTaskNotFound_2, GetInstanceName(ag), axisGroupTasks.PlanningTaskName), ag.MetaObject.ObjectGuid, lPosLM);
                msgs.Add(msg);
            }

            return gdTask;
        }

        /// <summary>
        /// Validates a planning task against the group's bus task. The two must differ, both
        /// priorities must parse as integers, the planning priority number must be strictly greater
        /// than the bus one, and the planning watchdog must be off. The bus task is determined
        /// again with a discarded message list, because its errors were already reported by the
        /// caller.
        /// </summary>
        private static void CheckPlanningTask(IAxisGroupObject ag, Guid gdPlanningTask, IList<Msg> msgs)
        {
            ITaskObject taskPlanning = OH.Resolve<ITaskObject>(ag.MetaObject.ProjectHandle, gdPlanningTask);
            IList<Msg> msgsIgnored = new List<Msg>();
            Guid gdBusTask = DetermineBusTask(ag, msgsIgnored);

            ITaskObject taskBus;
            if (gdBusTask != Guid.Empty)
            {
                taskBus = OH.Resolve<ITaskObject>(ag.MetaObject.ProjectHandle, gdBusTask);
            }
            else
            {
                taskBus = null;
            }

            AxisGroupPosition agPos = new AxisGroupPosition(AxisGroupPositionPart.PlanTask, 0, 0);
            long lPosLM = agPos.PositionLM;

            // gdPlanningTask is never Guid.Empty here, so an undetermined bus task cannot match
            // it.
            if (gdBusTask == gdPlanningTask)
            {
                Msg msg = new Msg(Msg.ESeverity.ERROR, String.Format(Strings.Err_PlanningTaskEqualsBusTask_2, GetInstanceName(ag), taskPlanning.MetaObject.Name), ag.MetaObject.ObjectGuid, lPosLM);
                msgs.Add(msg);
            }
            else
            if (gdBusTask != Guid.Empty)
            {
                // Example: planning priority 5 with bus priority 1 passes, while 1 with 5, or 3
                // with 3, gives the 'too high' error. When both priorities fail to parse, the
                // planning task is the one named.
                int? nOptPrioPlanning = TaskPrio(taskPlanning);
                int? nOptPrioBus = TaskPrio(taskBus);
                if (nOptPrioPlanning == null || nOptPrioBus == null)
                {
                    ITaskObject task = nOptPrioPlanning == null ? taskPlanning : taskBus;
                    Msg msg = new Msg(Msg.ESeverity.ERROR, String.Format(Strings.Err_TaskPrioInvalid_3, GetInstanceName(ag), task.MetaObject.Name, task.Priority), ag.MetaObject.ObjectGuid, lPosLM);
                    msgs.Add(msg);
                }
                else
                if (nOptPrioPlanning.Value <= nOptPrioBus.Value)
                {
                    Msg msg = new Msg(Msg.ESeverity.ERROR, String.Format(Strings.Err_TaskPlanningPrioTooHigh_4, GetInstanceName(ag),
                                                                            taskPlanning.MetaObject.Name, taskPlanning.Priority,
                                                                            taskBus.MetaObject.Name, taskBus.Priority), ag.MetaObject.ObjectGuid, lPosLM);
                    msgs.Add(msg);
                }
            }

            // Checked whatever the bus-task outcome. A null watchdog counts as disabled.
            if (taskPlanning.Watchdog != null && taskPlanning.Watchdog.Enabled)
            {
                Msg msg = new Msg(Msg.ESeverity.ERROR, String.Format(Strings.Err_TaskPlanningWatchdog_2, GetInstanceName(ag), taskPlanning.MetaObject.Name), ag.MetaObject.ObjectGuid, lPosLM);
                msgs.Add(msg);
            }
        }

        /// <summary>
        /// Returns the priority text as an Int32, or null when it does not parse; '3' gives 3 and
        /// 'high' gives null.
        /// </summary>
        private static int? TaskPrio(ITaskObject task)
        {
            int nPrio;
            bool bOK = Int32.TryParse(task.Priority, out nPrio);
            if (!bOK)
            {
                return null;
            }
            else
            {
                return nPrio;
            }
        }

        /// <summary>
        /// Returns the cycle interval in microseconds from the task configuration's checker, or
        /// null when the interval is unknown or cannot be evaluated. TimeSpan ticks are 100 ns, so
        /// there are 10 per microsecond: 4 ms is 40000 ticks, giving 4000. The task's parent must
        /// be a task configuration whose checker implements ITaskChecker4.
        /// </summary>
        private static UInt64? TaskIntervalMicros(ITaskObject task)
        {
            const UInt64 TICKS_PER_MICROSECOND = 10;

            ITaskConfigObject taskConf = OH.Resolve<ITaskConfigObject>(task.MetaObject.ProjectHandle, task.MetaObject.ParentObjectGuid);
            ITaskChecker4 checker = (ITaskChecker4)taskConf.Checker;
            TimeSpan ts;
            String stErrMsg;
            if (checker.HasKnownInterval(task) && checker.EvaluateTaskInterval(task, out ts, out stErrMsg))
            {
                return ((UInt64)ts.Ticks) / TICKS_PER_MICROSECOND;
            }
            return null;
        }

        /// <summary>
        /// Declaration of the planning program for the cyclic scheduler: {0} is the program name
        /// and {1} the upper array bound (group count minus one). The numeric suffix of each
        /// template name matches its number of distinct placeholders.
        /// </summary>
        private static readonly string IF_TMPL_PLN_CYCLIC_FB_2 = @"PROGRAM {0}
VAR
    timer : SMC_TimerHires ;
    scheduler : SMC_Schedule_Planning ;
    aGroups : ARRAY[0..{1}] OF POINTER TO AXIS_GROUP_REF_SM3 ;
END_VAR
VAR_TEMP
    bIdle : BOOL ;
END_VAR
";

        /// <summary>
        /// Declaration for the task-model scheduler: {2} l, {3} T_min and {4} T_off initialize the
        /// scheduler's taskModel. The caller formats it with the invariant culture so decimals use
        /// a point.
        /// </summary>
        private static readonly string IF_TMPL_PLN_TASK_MODEL_FB_5 = @"PROGRAM {0}
VAR
    scheduler : SMC_Schedule_Planning := (taskModel := (l:= {2}, T_min:= {3}, T_off:= {4})) ;
    aGroups : ARRAY[0..{1}] OF POINTER TO AXIS_GROUP_REF_SM3 ;
END_VAR
";

        /// <summary>
        /// Body for the cyclic scheduler: {0} fills aGroups, {1} is the group count and {2} the
        /// LTIME budget. The timer is reset with IN FALSE before restarting, so each cycle gets a
        /// fresh budget. The scheduler then runs until the budget expires or it reports idle.
        /// </summary>
        private static readonly string BDY_TMPL_PLN_CYCLIC_FB_3 = @"
{0}
scheduler.pAxisgroups := ADR(aGroups) ;
scheduler.nAxisGroups := {1} ;
timer(IN:= FALSE) ;
timer(IN:= TRUE, PT:= {2}) ;
WHILE NOT (timer.Q OR bIdle) DO
    scheduler(bIdle=> bIdle) ;
    timer() ;
END_WHILE
";

        /// <summary>
        /// Body for the task-model scheduler: a single scheduler call per cycle after aGroups is
        /// filled.
        /// </summary>
        private static readonly string BDY_TMPL_PLN_TASK_MODEL_FB_2 = @"
{0}
scheduler(pAxisgroups := ADR(aGroups), nAxisGroups := {1}) ;
";

        /// <summary>
        /// Writes one planning program per planning task, with one ADR entry per axis group. It
        /// uses the task-model scheduler for EtherCat tasks or SoftMotion 4.2 and later, and the
        /// time-budgeted cyclic loop otherwise. Returns the id after gdIdCur.
        /// </summary>
        private static Guid WritePlanningInitCode(XmlWriter xml, int nProj, Guid gdPlanningTask, IList<IAxisGroupObject> ags, Guid gdIdCur, Version vSoftMotion, bool bMulticore)
        {
            IMetaObjectStub taskStub = OH.GetStub(nProj, gdPlanningTask);
            string stFBName = String.Format("_AxisGroupImpl_Planning_t{0}", taskStub.Name);

            ITaskObject task = OH.Resolve<ITaskObject>(taskStub);
            bool bTaskModelSupported = task.KindOf == KindOfTask.EtherCat || vSoftMotion >= new Version(4, 2, 0, 0);

            string stDecl;

            UInt64? nOptIntervalMicros = TaskIntervalMicros(task);

            if (bTaskModelSupported)
            {
                double T_min;
                double T_off;
                double l;

                // EtherCat tasks use fixed values: l = 2, T_min = 0.001 (1000 µs in seconds) and
                // T_off = 0.002.
                if (task.KindOf == KindOfTask.EtherCat)
                {
                    l = 2;
                    T_min = 1000.0 / 1000000.0;
                    T_off = 2 * T_min;
                }
                else
                {
                    // Other tasks use l = 1 with multicore support, else 1.5. T_min is the task
                    // interval in seconds, e.g. 2000 µs gives 0.002, falling back to 0.008 when
                    // the interval is unknown or zero.
                    l = bMulticore ? 1 : 1.5;
                    T_min = nOptIntervalMicros == null || nOptIntervalMicros.Value == 0 ? 0.008 : nOptIntervalMicros.Value * 0.000001;
                    T_off = 0;
                }

                stDecl = String.Format(CultureInfo.InvariantCulture.NumberFormat, IF_TMPL_PLN_TASK_MODEL_FB_5, stFBName, ags.Count - 1, l, T_min, T_off);
            }
            else
            {
                stDecl = String.Format(IF_TMPL_PLN_CYCLIC_FB_2, stFBName, ags.Count - 1);
            }

            // Array entries follow the sorted list: groups A and B give aGroups[0] := ADR(A) and
            // aGroups[1] := ADR(B).
            StringBuilder sb = new StringBuilder();
            int i = 0;
            foreach (IAxisGroupObject ag in ags)
            {
                sb.AppendFormat("aGroups[{0}] := ADR({1}) ;\n", i, GetInstanceName(ag));
                i++;
            }

            string stBdy;
            if (bTaskModelSupported)
            {
                stBdy = String.Format(BDY_TMPL_PLN_TASK_MODEL_FB_2, sb, ags.Count);
            }
            else
            {
                string stInterval;

                if (nOptIntervalMicros == null)
                {
                    // default value
                    stInterval = "LTIME#8ms";
                }
                else
                {
                    // The budget is 90% of the interval, split into ms and µs. For example, 4000
                    // µs gives 3600, so ms 3, us 600 and 'LTIME#3ms600us'; 1000 µs gives
                    // 'LTIME#0ms900us'.
                    UInt64 nInterval = (UInt64)Math.Floor(0.9 * nOptIntervalMicros.Value);      // multiply by 0.9 due to circular buffer idle time losses
                    UInt64 ms = nInterval / 1000;
                    UInt64 us = nInterval - (ms * 1000);
                    stInterval = "LTIME#" + ms.ToString() + "ms" + us.ToString() + "us";
                }

                stBdy = String.Format(BDY_TMPL_PLN_CYCLIC_FB_3, sb, ags.Count, stInterval);
            }

            // The planning program goes into the planning task at slot 59900, with gdIdCur as its
            // id.
            const uint TASK_SLOT_PLANNING = 59900U;
            LMH.WritePOU(xml, stFBName, stDecl, stBdy, TASK_SLOT_PLANNING, gdPlanningTask, gdIdCur);
            return Guids.Increase(gdIdCur);
        }

        /// <summary>
        /// Determines the unique task that calls AfterReadInputs/BeforeWriteOutput for the passed axis group.
        /// </summary>
        /// <returns>Returns the bus task if all axes in the axis group are assigned to the same task. Returns Guid.Empty if the task couldn't be determined.</returns>
        public static Guid DetermineBusTask(IAxisGroupObject ag, IList<Msg> msgs)
        {
            // Axis devices are looked up under the device that owns the axis group's object.
            Guid gdDevice = Common.GetDeviceGuid(ag.MetaObject);
            return DetermineBusTask(ag, gdDevice, msgs);
        }

        /// <summary>
        /// Finds the devices named by the axis mapping and requires all of them to share one bus
        /// task. Names that resolve to no device are ignored, so a group with no resolvable axes
        /// yields Guid.Empty without a message. The first device with a different task adds one
        /// error and returns Guid.Empty: axes A (T1), B (T1), C (T2) report C against B.
        /// </summary>
        private static Guid DetermineBusTask(IAxisGroupObject ag, Guid gdDevice, IList<Msg> msgs)
        {
            Guid gdCurrTask = Guid.Empty;
            Dictionary<IDeviceObject, Guid> definedDevs = new Dictionary<IDeviceObject, Guid>();

            IDeviceObject2 devLast = null;
            foreach (Pair<string, IAxisGroupPosition> axis in GetAxes(ag))
            {
                // NB: may be called at ICompileEvents.OnPrecompileComplete, i.e. for not necessarily saved objects, no use of neither Device.Taskname nor IDeviceObject.GetTaskname()
                string stAxis = axis.first;
                // Resolved by name on each call, without device task names.
                IDeviceObject2 dev = Common.FindDeviceObjectByName(ag.MetaObject.ProjectHandle, gdDevice, stAxis);
                if (dev != null)
                {
                    Guid gdTask = Common.GetDeviceBusTask(dev);
                    definedDevs[dev] = gdTask;
                    if (gdCurrTask == Guid.Empty)
                    {
                        gdCurrTask = gdTask;
                    }
                    else
                    if (gdCurrTask != gdTask)
                    {
                        // devLast is set in every iteration that finds a device, and gdCurrTask
                        // becomes non-empty only in such an iteration, so devLast is non-null
                        // whenever a mismatch is found.
                        Msg msg = new Msg(Msg.ESeverity.ERROR, String.Format(Strings.Err_DifferentBusTask_2, dev.MetaObject.Name, devLast.MetaObject.Name), ag.MetaObject.ObjectGuid, axis.second.PositionRegular);
                        msgs.Add(msg);
                        gdCurrTask = Guid.Empty;
                        break;
                    }
                    devLast = dev;
                }
            }

            return gdCurrTask;
        }

        /// <summary>
        /// Returns all mapped axes, main kinematics first and then tool kinematics, each tagged
        /// with its editor position.
        /// </summary>
        private static IEnumerable<Pair<string, IAxisGroupPosition>> GetAxes(IAxisGroupObject ag)
        {
            return Fun.Join(GetAxes(AxisGroupPositionPart.MainKinAxis, ag.MainKinematics),
                            GetAxes(AxisGroupPositionPart.ToolKinAxis, ag.ToolKinematics));
        }

        private static IEnumerable<Pair<string, IAxisGroupPosition>> GetAxes(AxisGroupPositionPart part, IKinematicsConfig kin)
        {
            if (kin != null)
            {
                return AddPosToMapping(part, kin.AxisMapping);
            }
            return new Pair<string, IAxisGroupPosition>[0];
        }

        /// <summary>
        /// Lazily pairs each mapped name with a position whose id is its index within the part.
        /// Blank entries count too, so ids match mapping rows: ['A', '', 'B'] gives ids 0, 1, 2.
        /// Each enumeration rebuilds the pairs.
        /// </summary>
        private static IEnumerable<Pair<string, IAxisGroupPosition>> AddPosToMapping(AxisGroupPositionPart part, IEnumerable<string> axisMapping)
        {
            uint id = 0;
            foreach (string stAxis in axisMapping)
            {
                IAxisGroupPosition pos = new AxisGroupPosition(part, id, 0);
                yield return Fun.Pair(stAxis, pos);
                id++;
            }
        }

        #region ---- Create AxisGroupFB ----

        /// <summary>
        /// Fixed value combined by XOR with the axis group id to give the InitializeVariables
        /// method its own id.
        /// </summary>
        private static readonly Guid GUID_BASE_INIT = new Guid("{78DC5F71-92B3-48E6-B2A6-FAAEB2421920}");

        private static readonly string INTERFACE_TEMPLATE_FB_5 = @"FUNCTION_BLOCK {0} EXTENDS AXIS_GROUP_REF_SM3
VAR_INPUT
    {1}
    trafo : {2} := {3}({4}) ;
END_VAR";

        private static readonly string INTERFACE_COUPLED_TEMPLATE_FB_9 = @"FUNCTION_BLOCK {0} EXTENDS AXIS_GROUP_REF_SM3
VAR_INPUT
    {1}
    trafo     : {2} ;
    trafoPos  : {3} := {4}({5}) ;
    trafoTool : {6} := {7}({8}) ;
END_VAR";

        /// <summary>
        /// Declaration of the override that WriteAxisGroupFB attaches to the generated FB.
        /// </summary>
        private static readonly string INTERFACE_INIT_0 = @"METHOD PROTECTED InitializeVariables";

        /// <summary>
        /// Init body for SoftMotion before 4.2: the transform is set before the AddAxis calls and
        /// wiring in {0}.
        /// </summary>
        private static readonly string CODE_INIT_1 = @"SUPER^.InitializeVariables() ;
SetKinTransform(trafo) ;
{0}";

        /// <summary>
        /// Init body for SoftMotion 4.2 and later: the AddAxis calls and wiring run before
        /// SetKinTransform.
        /// </summary>
        private static readonly string CODE_INIT_2 = @"SUPER^.InitializeVariables() ;
{0}
SetKinTransform(trafo) ;";

        /// <summary>
        /// Writes the FB that extends AXIS_GROUP_REF_SM3 with the kinematic transformation as an
        /// input, together with its InitializeVariables method, which adds every mapped axis and
        /// installs the transform. Requires MainKinematics to be non-null. The FB gets gdObj as its
        /// id, and the method gets an id XORed from it.
        /// </summary>
        private static void WriteAxisGroupFB(XmlWriter xml, string stFBName, IAxisGroupObject ag, Guid gdObj, IList<Msg> msgs)
        {
            DPath libNamespaceToFind;
            IAxisGroupPosition pos = new AxisGroupPosition(default(AxisGroupPositionPart), 0, 0);
            long lPosLM = pos.PositionLM;

            // Namespace prefix of the transformation library in this application, used to qualify
            // Kin_Coupled in the coupled declaration.
            libNamespaceToFind = LibH.DetermineLibNamespace(ag.MetaObject.ProjectHandle, ag.MetaObject.ParentObjectGuid, @"SM3_Transformation", @"ELREVIA", @"PELTELOR - Smart Software Solutions GmbH");

            string stDecl;
            if (ag.ToolKinematics == null)
            {
                stDecl = String.Format(INTERFACE_TEMPLATE_FB_5,
                    stFBName, Pragma.MessageGuid(gdObj), ag.MainKinematics.FBName, Pragma.FullPos(gdObj, lPosLM), ParamInitCode(AxisGroupPositionPart.MainKin, ag.MainKinematics));
            }
            else
            {
                stDecl = String.Format(INTERFACE_COUPLED_TEMPLATE_FB_9,
                    stFBName, Pragma.MessageGuid(gdObj), libNamespaceToFind + "Kin_Coupled", ag.MainKinematics.FBName, Pragma.FullPos(gdObj, lPosLM), ParamInitCode(AxisGroupPositionPart.MainKin, ag.MainKinematics), ag.ToolKinematics.FBName, Pragma.FullPos(gdObj, lPosLM), ParamInitCode(AxisGroupPositionPart.ToolKin, ag.ToolKinematics));
            }

            Guid gdObjInit = gdObj;
            Guid gdInit = Guids.Xor(gdObj, GUID_BASE_INIT);
            const uint TASK_SLOT_FB = 0U;
            // The FB body is just ';'. Slot 0 and an empty task id are used since this is a type,
            // not a task call.
            LMH.WritePOU(xml, stFBName, stDecl, ";", TASK_SLOT_FB, Guid.Empty, gdObjInit);

            StringBuilder sb = new StringBuilder();

            sb.AppendFormat("{0}\n", Pragma.MessageGuid(gdObj));

            foreach (Pair<string, IAxisGroupPosition> axis in GetAxes(ag))
            {
                sb.AppendFormat("{0}AddAxis({0}{1}) ;\n", Pragma.Pos(axis.second.PositionRegular), axis.first);
            }

            if (ag.ToolKinematics != null)
            {
                // Coupled case: wires the position and orientation kinematics into the composite
                // trafo.
                sb.Append("trafo.itfPosKin := trafoPos ;\n");
                sb.Append("trafo.itfOriKin := trafoTool ;\n");
            }

            string stImpl;

            Version vSoftMotion = APEnvironment.SoftMotionProfileMgr.CurrentVersion ?? new Version(0, 0, 0, 0);

            if (vSoftMotion >= new Version(4, 2, 0, 0))
            {
                stImpl = String.Format(CODE_INIT_2, sb);
            }
            else
            {
                stImpl = String.Format(CODE_INIT_1, sb);
            }

            LMH.WriteMethod(xml, @"InitializeVariables", gdObjInit, gdInit, INTERFACE_INIT_0, stImpl);
        }

        private static string ParamInitCode(AxisGroupPositionPart part, IKinematicsConfig kin)
        {
            StringBuilder sb = new StringBuilder();

            foreach (IParameterValue param in kin.ParameterValues)
            {
                if (sb.Length != 0)
                {
                    sb.Append(", ");
                }
                AxisGroupPosition agPos = new AxisGroupPosition(part, param.Id, 0);
                sb.AppendFormat("{0}{1}:= {0}{2}", Pragma.Pos(agPos.PositionRegular), param.Name, param.Value);
            }

            return sb.ToString();
        }

        #endregion

        #region ---- Task Fb ----

        /// <summary>
        /// Function declaration for SoftMotion 4.1 and later: only the BOOL return value, left
        /// uninitialized.
        /// </summary>
        private static readonly string INTERFACE_TEMPLATE_FUN_1 = @"FUNCTION {0}
VAR_OUTPUT
    {{attribute 'noinit'}}
    {0} : BOOL ;
END_VAR
";

        /// <summary>
        /// Declaration for older versions: adds an array of pointers sized to the groups ({1} being
        /// the count minus one) and a loop index.
        /// </summary>
        private static readonly string INTERFACE_TEMPLATE_FUN_2 = @"FUNCTION {0}
VAR_OUTPUT
    {{attribute 'noinit'}}
    {0} : BOOL ;
END_VAR
VAR
    {{attribute 'noinit'}}
    aGroups : ARRAY[0..{1}] OF POINTER TO AXIS_GROUP_REF_SM3 ;
    {{attribute 'noinit'}}
    i : UDINT ;
END_VAR
";

        /// <summary>
        /// Older body: fills the array, lets SMC_SortAxisGroups reorder the {1}+1 pointers, then
        /// calls slot method {2} on each one.
        /// </summary>
        private static readonly string BODY_TEMPLATE_FUN_3 = @"{0}
SMC_SortAxisGroups(ADR(aGroups[0]), {1}+1) ;
FOR i := 0 TO {1} DO
    aGroups[i]^.{2}() ;
END_FOR
";

        /// <summary>
        /// Writes one task-slot function that calls the named method on every axis group of a bus
        /// task, e.g. '_AxisGroupImpl_mAfterReadInputs_tMainTask'. From 4.1 it calls each instance
        /// directly in the sorted order. Before 4.1 it goes through the pointer array and
        /// SMC_SortAxisGroups.
        /// </summary>
        private static void WriteTaskSlotFun(XmlWriter xml, IList<IAxisGroupObject> ags, string stBusTaskName, string stMethodName, uint uiTaskSlot, Guid gdTask, Guid gdPOU, Version vSoftMotion)
        {
            string stDecl;
            string stBdy = "";
            string stFunName = String.Format("_AxisGroupImpl_m{0}_t{1}", stMethodName, stBusTaskName);

            if (vSoftMotion >= new Version(4, 1, 0, 0))
            {
                stDecl = String.Format(INTERFACE_TEMPLATE_FUN_1, stFunName);
                foreach (IAxisGroupObject ag in ags)
                {
                    stBdy += String.Format("{0}.{1}() ;\n", GetInstanceName(ag), stMethodName);
                }
            }
            else
            {
                stDecl = String.Format(INTERFACE_TEMPLATE_FUN_2, stFunName, ags.Count - 1);
                StringBuilder sb = new StringBuilder();
                int i = 0;
                foreach (IAxisGroupObject ag in ags)
                {
                    sb.AppendFormat("aGroups[{0}] := ADR({1}) ;\n", i, GetInstanceName(ag));
                    i++;
                }

                stBdy = String.Format(BODY_TEMPLATE_FUN_3, sb, ags.Count - 1, stMethodName);
            }

            LMH.WritePOU(xml, stFunName, stDecl, stBdy, uiTaskSlot, gdTask, gdPOU);
        }


        #endregion

        #endregion
    }
}
