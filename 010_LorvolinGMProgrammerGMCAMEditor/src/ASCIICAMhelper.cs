/*
 * Reads and writes cam profiles for the GM cam editor in three file forms: a tagged
 * comma-separated text format for the .gmcam extension, an older binary layout of fixed-width
 * ASCII number fields, and plain two-column X/Y text. For .gmcam, ReadCamFile has LoadCamFile
 * split lines into fields keyed by line number and record where each START/END or SUBSTART/SUBEND
 * group begins and ends. CheckCamFileData then drops or rejects badly nested groups,
 * ParseAndWriteData applies one group at a time to the cam object, and VerfityCamFileDataByEnd and
 * VerifyCamOnlineFileReadResult check the finished result. These steps share a readResult map of
 * the tags they have seen and an otherParams map that carries the last group, tag and line, so
 * errors can name where parsing stopped. WriteCamFile emits the same tag layout, with numbers
 * normalised to '.' decimals by ReplaceString, and once reading has begun a failed read puts back
 * the cam data content captured before it started.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using _3S.ElreVia.CAMObject;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.Controls.MessageBoxes;
using _3S.ElreVia.DeviceObject;

using Lorvolin.GMCProgrammer.GM.GMCAMObject;
using Lorvolin.GMProgrammer.GMCAMEditor.Properties;
using Lorvolin.GMProgrammer.GMCommon;

namespace Lorvolin.GMProgrammer.GMCAMEditor
{
    /// <summary>
    /// Holds no instance state apart from three read-only tag tables: tagNames maps keys to the
    /// literal tag text (for example "Start" to "START" and "Data Type" to "&lt;Data Type&gt;"),
    /// firstLevelTags lists the top-level groups, and tagRelation maps each sub-group to its parent
    /// group. GetCAMObject is static and needs no instance.
    /// </summary>
    public class ASCIICAMhelper
    {
        /// <summary>
        /// Returns null unless the active view is a GMCAMEditor. When bToModify is set, a snapshot
        /// of the object taken with GetCAMObject(false) is stored for undo before the modifiable
        /// object is returned, so the snapshot holds the state from before the caller's changes.
        /// </summary>
        static public ICAMObject GetCAMObject(bool bToModify)
        {
            IView view = APEnvironment.Engine.Frame.ActiveView;
            if (!(view is GMCAMEditor)) return null;
            GMCAMEditor camEditor = view as GMCAMEditor;
            if (bToModify) camEditor.SaveCAMForUndo(camEditor.GetCAMObject(false));// 保存undo数据
            return camEditor.GetCAMObject(bToModify);
        }

        /// <summary>
        /// Loads the file str into co and returns true only when the data was applied and the
        /// version was accepted; on failure, message receives the reason. A file whose extension is
        /// exactly ".gmcam" takes the tagged text path, and any other file is read as the legacy
        /// binary layout. isOk stays false on every early return and exception, and that is what
        /// lets the finally block put the earlier content back.
        /// </summary>
        public bool ReadCamFile(ICAMObject co, string str, out string message)
        {
            message = string.Empty;

            IGMCAMObject gmCamObject = co as IGMCAMObject;
            // Snapshot taken before anything changes; the finally block passes it back to
            // SetCAMDataContent when the read fails.
            ICAMDataContent camdataContent = co.GetCAMDataContent();
            if (gmCamObject == null) return false;

            // Opened read-only and shareable for reading. The .gmcam path hands this stream to
            // LoadCamFile, which closes it, while the legacy path reads it through br.
            FileStream fileStream = new FileStream(str, FileMode.Open,FileAccess.Read, FileShare.Read);
            BinaryReader br = new BinaryReader(fileStream);

            if (br == null) return false;
            bool isVersionCorrect = false;
            bool isOk = false;
            // Shared progress record. ParseAndWriteData writes it in its finally block, and
            // VerfityCamFileDataByEnd reads it and advances it. It holds the last group and tag
            // name, the file line of the first SegmentData row (-1 until one is seen), the last
            // line examined, and whether the Version group passed its checks.
            Dictionary<string, object> otherParams = new Dictionary<string, object>()
            {
                { "tagGroupName", string.Empty },
                { "tagName", string.Empty },
                { "segmentStartLineNum", -1 },
                { "lineNum", -1 },
                { "isVersionCorrect", false }
            };
            // A set, so a warning raised by several rows or groups is shown only once.
            HashSet<string> warningMsgs = new HashSet<string>();
            // Set before any .gmcam parsing starts, so that the first catch clause turns format
            // exceptions into the positioned data-format message only for the text format.
            bool isCamFile = false;
            try
            {
                //read cam file for latest
                if (Path.GetExtension(str).Equals(@".gmcam"))
                {
                    isCamFile = true;

                    // Maps each tag or group name to whether it was applied. A key that is present
                    // with the value false means the tag was seen but not completed.
                    // VerifyCamOnlineFileReadResult checks this map at the end.
                    Dictionary<string, bool> readCamDataResult = new Dictionary<string, bool>();
                    int ret = 0;
                    Dictionary<string, List<int>> tagGroupData = null;
                    Dictionary<int, List<string>> camFileData = null;
                    // LoadCamFile builds both maps from the whole file in one pass and closes the
                    // stream. CheckCamFileData then removes unknown or misplaced groups, so
                    // tagGroupData keeps only groups that ParseAndWriteData can process.
                    if (LoadCamFile(fileStream, ref camFileData, ref tagGroupData, Encoding.UTF8))
                    {
                        if (!CheckCamFileData(ref camFileData, ref tagGroupData, ref message))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                    // The existing segments and tappet tracks are cleared only after the file has
                    // passed its structural checks. If a later step fails, the snapshot taken at
                    // the start is restored.
                    DeleteOriginalCamData(gmCamObject);
                    foreach (string key in tagGroupData.Keys)
                    {
                        // Each group is marked as seen with false before it is parsed, so a group
                        // that applies nothing still counts as present in the final check. A
                        // return of 0 continues with the next group; only -1 ends the read.
                        if (!readCamDataResult.ContainsKey(key))
                        {
                            ModifyReadResult(ref readCamDataResult, key, false, false);
                            ret = ParseAndWriteData(key, tagGroupData[key], camFileData, ref readCamDataResult,ref gmCamObject, ref message, ref warningMsgs, ref otherParams);
                            if (ret == -1) return false;
                        }
                    }
                    // Runs after all groups are applied, because it checks segment chaining and
                    // spline sequences across the whole result and clamps tappets to the final
                    // master range.
                    if (!VerfityCamFileDataByEnd(gmCamObject, ref otherParams, ref warningMsgs, ref message))
                    {
                        return false;
                    }
                    // Confirms that every required group and tag was met, which catches a file
                    // that is well nested but lacks a section such as GraphSettings.
                    if (!VerifyCamOnlineFileReadResult(ref readCamDataResult, ref message))
                    {
                        return false;
                    }
                    // If this is still false, isOk stays false: the finally block then restores
                    // the previous content and the read reports failure.
                    isVersionCorrect = (bool)otherParams["isVersionCorrect"];
                    // Warnings do not stop the read. After all checks have passed they are joined
                    // with newlines and shown together in one box.
                    string warningText = string.Empty;
                    foreach (string warning in warningMsgs) warningText = string.Concat(warningText, warning, "\n");
                    if (warningText != string.Empty) DisplayMessage.Warning(warningText);
                }
                //read cam and store cam file for old version
                else
                {
                    // Legacy layout, where every value is a 20-byte ASCII field. The header holds
                    // the version and the dimension, then an extra alignment field only when the
                    // version is above 1, then the point count, the master start and end, and the
                    // number of tappet records held in iCheckSum. The point records follow, then
                    // the tappet records.
                    ulong iCheckSum;
                    long iVersion = (long)ReadUnsignedLong(ref br, 20);
                    ulong iDimension = ReadUnsignedLong(ref br, 20);
                    long iWord_ByteAlignment = 1;
                    if ((ulong)iVersion > (ulong)iWord_ByteAlignment)
                    {
                        long iWord_Alignment = (long)ReadUnsignedLong(ref br, 20);
                    }
                    ulong iPoint = ReadUnsignedLong(ref br, 20);
                    co.Dimension.dMasterStart = ReadDouble(ref br, 20);
                    co.Dimension.dMasterEnd = ReadDouble(ref br, 20);
                    iCheckSum = ReadUnsignedLong(ref br, 20);
                    // Periodic is switched off while the points are rebuilt, and its earlier value
                    // is kept in bPeriodic so it can be restored afterwards.
                    bool bPeriodic = co.Periodic;
                    co.Periodic = false;

                    // Only three-dimensional files with at least one point are accepted.
                    if (iPoint < 1) return false;
                    if (iDimension != 3) return false;

                    gmCamObject.ClearAllSegment();
                    while (gmCamObject.NumberOfTappetTracks > 0) gmCamObject.DeleteObject(gmCamObject.GetTappetTrack(0));

                    // Before the points are replaced, the first and last existing points are moved
                    // to the file's master start and end, and the period is taken from the
                    // difference of their Y values.
                    ICAMPoint startPoint = (ICAMPoint)co.GetPoint(0).Clone();
                    startPoint.X = co.Dimension.dMasterStart;
                    co.ModifyPoint(co.GetPoint(0),startPoint);

                    ICAMPoint endPoint = (ICAMPoint)co.GetPoint(co.NumberOfPoints - 1).Clone();
                    endPoint.X = co.Dimension.dMasterEnd;
                    co.ModifyPoint(co.GetPoint(co.NumberOfPoints - 1), endPoint);

                    co.Period = Math.Abs(co.GetPoint(co.NumberOfPoints - 1).Y - co.GetPoint(0).Y);

                    // Point 0 is cloned twice as a template for start and end and is then deleted.
                    // Each record after the first closes a Poly5 segment running from the previous
                    // record to it, so N records give N-1 segments. Jerk is set to 0 on start,
                    // while end keeps the template's jerk.
                    if (iPoint != 0)
                    {
                        ICAMPoint start = (ICAMPoint)co.GetPoint(0).Clone();
                        ICAMPoint end = (ICAMPoint)co.GetPoint(0).Clone();
                        bool bfirst = true;
                        co.DeleteObject(co.GetPoint(0));
                        for (int i = 0; i < (int)iPoint; i++)
                        {
                            if (bfirst)
                            {
                                start.X = ReadDouble(ref br, 20);
                                start.Y = ReadDouble(ref br, 20);
                                start.V = ReadDouble(ref br, 20);
                                start.A = ReadDouble(ref br, 20);
                                start.J = 0;

                                bfirst = false;
                            }
                            else
                            {
                                end.X = ReadDouble(ref br, 20);
                                end.Y = ReadDouble(ref br, 20);
                                end.V = ReadDouble(ref br, 20);
                                end.A = ReadDouble(ref br, 20);

                                gmCamObject.CreateSegment("Poly5", start, end, new List<double>());

                                start.X = end.X;
                                start.Y = end.Y;
                                start.V = end.V;
                                start.A = end.A;
                                start.J = 0;
                            }
                        }
                    }
                    // Example: a first point with Y 0 and a last point with Y 0 give a period of
                    // zero, so the slave range is used instead, and 360 is used if that range is
                    // also zero.
                    if (bPeriodic)
                    {
                        double dPeriod = Math.Abs(co.GetPoint(0).Y - co.GetPoint(co.NumberOfPoints - 1).Y);
                        if (dPeriod == 0) dPeriod = co.Dimension.dSlaveEnd - co.Dimension.dSlaveStart;
                        if (dPeriod == 0) dPeriod = 360;
                        co.Period = dPeriod;
                        co.Periodic = true;
                    }
                    // Each tappet record holds an action type, a pass, a number of tappets, a
                    // track ID, an X position and an on value; only the type, ID, X and on value
                    // are used. Type 0 sets only the positive pass, type 2 only the negative pass,
                    // and type 1 both. A pass that is set becomes CAMTAPPETACTION_NONE plus
                    // iOnValue + 1; the other pass stays at NONE. Example: type 2 with on value 1
                    // gives NONE on the positive pass and NONE + 2 on the negative pass.
                    for (int i = 0; i < (int)iCheckSum; i++)
                    {
                        int iActionType = ReadSignedInteger(ref br, 20);
                        long iPass = (long)ReadUnsignedLong(ref br, 20);
                        long iNumberOfTappets = (long)ReadUnsignedLong(ref br, 20);
                        int iID = ReadSignedInteger(ref br, 20);
                        double dX = ReadDouble(ref br, 20);
                        int iOnValue = ReadSignedInteger(ref br, 20);
                        // A missing track is created for the ID, and if that creation fails the
                        // whole read fails.
                        if (gmCamObject.GetTappetTrackByID(iID) == null && !gmCamObject.AppendTappetTrack(iID)) return false;
                        ICAMTappetTrack tappetTrack = gmCamObject.GetTappetTrackByID(iID);
                        ICAMTappet tappet = tappetTrack.GetTappet(tappetTrack.InsertTappet(dX));
                        ICAMTappetAction action = tappet.PositivePass;
                        action.ActionType = (CAMTappetActionType)((int)CAMTappetActionType.CAMTAPPETACTION_NONE+((iActionType == 0 || iActionType == 1) ? iOnValue + 1 : 0));
                        action = tappet.NegativePass;
                        action.ActionType = (CAMTappetActionType)((int)CAMTappetActionType.CAMTAPPETACTION_NONE+((iActionType == 1 || iActionType == 2) ? iOnValue + 1 : 0));
                    }
                    // The legacy format carries no version group, so reaching this point counts as
                    // a correct version.
                    isVersionCorrect = true;
                }                

                // Final step shared by both formats. Spline segments are recomputed first, and if
                // that fails the whole read is rejected and the earlier content is restored.
                if (!gmCamObject.UpdateSegmentForSpline(true, false))
                {
                    return false;
                }
                gmCamObject.UpdateSegments();

                // Only the profile windows of an active GMCAMEditor are refreshed; if another view
                // is active, the data is still loaded.
                IView view = APEnvironment.Engine.Frame.ActiveView;
                GMCAMEditor camEditor = view as GMCAMEditor;

                if (camEditor != null)
                {
                    camEditor.UpdateProfileWindows(true);
                }

                isOk = isVersionCorrect;
                return isOk;
            }
            catch (Exception ex) when (isCamFile && (ex is ArgumentException || ex is FormatException || ex is OverflowException))
            {
                message = string.Format(Resources.ReadFileFailedByDataFormatError, 
                    (string)otherParams["tagGroupName"],
                    string.IsNullOrEmpty((string)otherParams["tagName"]) ? "Unknown":(string)otherParams["tagName"],
                    (int)otherParams["lineNum"]);
                isOk = false;
                return false;

            }
            catch (Exception ex)
            {
                // Legacy reads get a generic import-failed message. For .gmcam, a message already
                // set by a verification step is kept, and otherwise the exception text is used.
                if (!isCamFile)
                {
                    message = Resources.ImportNotSuccessful;
                }
                else if(string.IsNullOrEmpty(message))
                {
                    message = ex.Message;
                }
                isOk = false;
                return false;
                
            }
            finally
            {
                // Restores the pre-read content unless the read finished with a correct version.
                // br and the stream are closed in every case.
                if (!isOk)
                {
                    gmCamObject.SetCAMDataContent(camdataContent);
                }
                br.Close();
                fileStream.Close();
            }
        }

        /// <summary>
        /// Writes co in the tagged text format that ReadCamFile reads. The groups are Version,
        /// SegmentInfo (holding Area and a SegmentData sub-group), Profile, CamProperty,
        /// GraphSettings and Tappet (holding a TappetData sub-group); each is opened by START or
        /// SUBSTART and closed by END or SUBEND. Every line is comma-separated UTF-8 text. The
        /// COMMENT and &lt;Data Type&gt; lines describe the columns, and none of the reader's row
        /// handlers match them.
        /// </summary>
        public bool WriteCamFile(ICAMObject co, string str)
        {
            IGMCAMObject gmCamObject = co as IGMCAMObject;
            if (gmCamObject == null) return false;

            // FileMode.Create replaces any existing file, so an early return below leaves behind a
            // file that is empty or holds a partial header.
            BinaryWriter bw = new BinaryWriter(new FileStream(str, FileMode.Create));

            if (bw == null) return false;
            
            //正常segment个数
            int iNormalSegmentNum = co.NumberOfSegments - gmCamObject.GetnotCompeletedSegments().Count;

            Version icamObjectVers = null;
            // The reader later compares this compile version, stored as CamObjectVer, with the
            // reading object's own compile version.
            if(!Version.TryParse(gmCamObject.CompileVersion,out icamObjectVers))
            {
                bw.Close();
                return false;
            }
            
            //版本信息
            WriteStringUTF8(tagNames[@"Start"]+ @","+ tagNames[@"Version"]+@"
", ref bw);
            WriteStringUTF8(tagNames[@"ProjectVer"] + @",", ref bw);
            // This is written after the ProjectVer tag, so a missing project version leaves a
            // partial Version group in the file.
            Version projVer = GetProjectVersion();
            if (projVer == null)
            {
                bw.Close();
                return false;
            }
            WriteStringUTF8(projVer.ToString()+@"
", ref bw); 
            WriteStringUTF8(tagNames[@"CamObjectVer"] + @","+ icamObjectVers.ToString()+@"
", ref bw);
            WriteStringUTF8(tagNames[@"End"] + @"," + tagNames[@"Version"] + @"

", ref bw);
            WriteStringUTF8(tagNames[@"Start"] + @"," + tagNames[@"SegmentInfo"] + @"
", ref bw);
            //写轴范围
            WriteStringUTF8(tagNames[@"Comment"] + @",Xstart,Xend
", ref bw);
            // Column types come from GetStringByType, which keeps the part of the .NET type name
            // after its last dot; for example, System.Double becomes Double.
            WriteStringUTF8(tagNames[@"Data Type"]+ @"," + GetStringByType(co.Dimension.dMasterStart.GetType()) + @"," + GetStringByType(co.Dimension.dMasterEnd.GetType()) + @"
", ref bw);
            WriteStringUTF8(tagNames[@"Area"] + @",", ref bw);
            // ReplaceString makes the decimal separator '.' whatever the culture, so a value
            // printed as 12,5 becomes 12.5 and does not add an extra comma-separated field.
            WriteStringUTF8(ReplaceString(co.Dimension.dMasterStart.ToString(), ".") + @"," + ReplaceString(co.Dimension.dMasterEnd.ToString(), ".") + @"
", ref bw);

            WriteStringUTF8(tagNames[@"SubStart"] + @"," + tagNames[@"SegmentData"] + @"
", ref bw); 
            //写Segmentdata数据
            if (iNormalSegmentNum > 0)
            {
                WriteStringUTF8(tagNames[@"Comment"] + @",start.x,start.Y,start.IsYautomatic,start.V,start.IsVautomatic,start.A,start.IsAautomatic,end.x,end.Y,end.IsYautomatic,end.V,end.IsVautomatic,end.A,end.IsAautomatic,SegmentType,trapezoidDatacount,Data1,Data2,Data3,Data4,Data5,Data6,Data7
", ref bw);
                // count records whether the <Data Type> header row has been written yet, so that
                // row appears once, before the first completed segment.
                for (int i = 0, count = 0; i <= co.NumberOfSegments; i++)
                {
                    ICAMSegment icamSegment = co.GetSegment(i);
                    ArrayList dataStrings = new ArrayList();
                    IGMCAMSegment gmCamSegment = icamSegment as IGMCAMSegment;
                    if (gmCamSegment != null && gmCamSegment.IsCompeleted)
                    {
                        IGMCAMPoint startPoint = icamSegment.StartPoint as IGMCAMPoint;
                        IGMCAMPoint endPoint = icamSegment.EndPoint as IGMCAMPoint;
                        if (count == 0)
                        {
                            WriteStringUTF8(tagNames[@"Data Type"] + @"," + GetStringByType(startPoint.X.GetType()) + @"," + GetStringByType(startPoint.Y.GetType()) + @","
                                 + GetStringByType(startPoint.IsYautomatic.GetType()) + @"," + GetStringByType(startPoint.V.GetType()) + @"," + GetStringByType(startPoint.IsVautomatic.GetType()) + @"," + GetStringByType(startPoint.A.GetType()) + @"," + GetStringByType(startPoint.IsAautomatic.GetType()) 
                                 + @"," + GetStringByType(endPoint.X.GetType()) + @"," + GetStringByType(endPoint.Y.GetType()) + @"," + GetStringByType(endPoint.IsYautomatic.GetType()) + @"," + GetStringByType(endPoint.V.GetType()) + @"," + GetStringByType(endPoint.IsVautomatic.GetType())
                                 + @"," + GetStringByType(endPoint.A.GetType()) + @"," + GetStringByType(endPoint.IsAautomatic.GetType()) + @"," + GetStringByType(icamSegment.SegmentType.GetType()) + @"," + GetStringByType(typeof(int)) + @"," + GetStringByType(typeof(int))
                                 + @"," + GetStringByType(typeof(int)) + @"," + GetStringByType(typeof(int)) + @"," + GetStringByType(typeof(int)) + @"," + GetStringByType(typeof(int)) + @"," + GetStringByType(typeof(int))  + @"," + GetStringByType(typeof(int)) 
                                 + @"
", ref bw);
                            count++;
                        } 
                        // The row layout matches the reader's indices. Field 0 is the tag, fields
                        // 1–7 are start X, Y, IsYautomatic, V, IsVautomatic, A and IsAautomatic,
                        // and fields 8–14 are the same for the end point. Field 15 is the segment
                        // type, field 16 the trapezoid value count, and fields 17 onward hold the
                        // values.
                        WriteStringUTF8(tagNames[@"SegmentData"] + @",", ref bw); 
                        WriteStringUTF8(ReplaceString(startPoint.X.ToString(),".") + @",", ref bw);
                        WriteStringUTF8(ReplaceString(startPoint.Y.ToString(), ".") + @",", ref bw);
                        WriteStringUTF8(startPoint.IsYautomatic.ToString() + @",", ref bw);
                        WriteStringUTF8(ReplaceString(startPoint.V.ToString(), ".") + @",", ref bw);
                        WriteStringUTF8(startPoint.IsVautomatic.ToString() + @",", ref bw);
                        WriteStringUTF8(ReplaceString(startPoint.A.ToString(), ".") + @",", ref bw);
                        WriteStringUTF8(startPoint.IsAautomatic.ToString() + @",", ref bw);
                        WriteStringUTF8(ReplaceString(endPoint.X.ToString(), ".") + @",", ref bw);
                        WriteStringUTF8(ReplaceString(endPoint.Y.ToString(), ".") + @",", ref bw);
                        WriteStringUTF8(endPoint.IsYautomatic.ToString() + @",", ref bw);
                        WriteStringUTF8(ReplaceString(endPoint.V.ToString(), ".") + @",", ref bw);
                        WriteStringUTF8(endPoint.IsVautomatic.ToString() + @",", ref bw);
                        WriteStringUTF8(ReplaceString(endPoint.A.ToString(), ".") + @",", ref bw);
                        WriteStringUTF8(endPoint.IsAautomatic.ToString() + @",", ref bw);
                        WriteStringUTF8(icamSegment.SegmentType + @",", ref bw);
                        // Only floating-trapezoid segments carry extra values; all other segments
                        // write a count of 0. Example: five values of 20 give a row ending in
                        // ",5,20,20,20,20,20", which is 22 fields, the 17 plus 5 that the reader
                        // requires.
                        IGMCAMSegmentFT ftSegment = icamSegment as IGMCAMSegmentFT;
                        if (ftSegment != null)
                        {
                            WriteStringUTF8(ftSegment.TrapezoidData.Count.ToString(), ref bw);
                            for (int j = 0; j < ftSegment.TrapezoidData.Count; j++)
                                WriteStringUTF8(@"," + ReplaceString(ftSegment.TrapezoidData[j].ToString(), "."), ref bw);
                            WriteStringUTF8(@"
", ref bw);
                        }
                        else
                        {
                            WriteStringUTF8(@"0
", ref bw);
                        }
                    }
                }
                
            }
            WriteStringUTF8(tagNames[@"SubEnd"] + @"," + tagNames[@"SegmentData"] + @"
", ref bw);
            WriteStringUTF8(tagNames[@"End"] + @"," + tagNames[@"SegmentInfo"] + @"

", ref bw);
           
            //写Profiledata
            WriteStringUTF8(tagNames[@"Start"] + @"," + tagNames[@"Profile"] + @"
", ref bw);
            WriteStringUTF8(tagNames[@"Comment"] + @",Data Count,N,R,L,W
", ref bw);
            // Writes one pair of lines per profile. The first is a <Data Type> line that starts
            // with Int32 for the count column and continues with the types reported by the profile
            // segment. The second is a data line of the form "name,count,values...", and the
            // reader checks that count + 2 equals its number of fields.
            Dictionary<string, List<double>> profileDatas = gmCamObject.Profiledatas;
            foreach (KeyValuePair<string, List<double>> keyValue in profileDatas)
            {
                string typeData = keyValue.Key + @"," + keyValue.Value.Count;
                string dataType = tagNames[@"Data Type"] + @"," + GetStringByType(typeof(int));
                foreach (string dataTypes in ProfileSegmentManager.CreaProfileSegment(keyValue.Key, keyValue.Value).ProfileDataTypes)
                {
                    // Each type name gets an upper-case first letter and lower-case rest, and
                    // "int" in any case also gets "32". Example: "double" becomes "Double" and
                    // "INT" becomes "Int32".
                    dataType += @"," + (char.ToUpper(dataTypes[0]) + dataTypes.Substring(1).ToLower() + (dataTypes.Equals(@"int",StringComparison.CurrentCultureIgnoreCase) ? "32": " ")).Trim();
                }
                foreach (double profileData in keyValue.Value)
                {
                    typeData += @"," + ReplaceString(profileData.ToString().Trim(), ".");
                }
                WriteStringUTF8(dataType+ @"
", ref bw);
                WriteStringUTF8(typeData + @"
", ref bw);
            }
            WriteStringUTF8(tagNames[@"End"] + @"," + tagNames[@"Profile"] + @"

", ref bw);
            //写CamProperty
            WriteStringUTF8(tagNames[@"Start"] + @"," + tagNames[@"CamProperty"] + @"
", ref bw);
            WriteStringUTF8(tagNames[@"Comment"] + @",Transition Info
", ref bw);
            WriteStringUTF8(tagNames[@"Transition"] + @","+ co.Periodic + @"
", ref bw);
            WriteStringUTF8(tagNames[@"Comment"] + @",pos,v,a,j
", ref bw);
            // Bits 1, 2, 4 and 8 of the continuity requirement become four booleans in that order,
            // matching the pos, v, a, j labels of the comment line. Example: a value of 5 writes
            // True,False,True,False.
            WriteStringUTF8(tagNames[@"ContinueC"] + @"," + Convert.ToBoolean(Common.GetContinuityReq(gmCamObject) & 1).ToString() + @","
                                                            + Convert.ToBoolean(Common.GetContinuityReq(gmCamObject) & 2).ToString() + @"," 
                                                            + Convert.ToBoolean(Common.GetContinuityReq(gmCamObject) & 4).ToString() + @","
                                                            + Convert.ToBoolean(Common.GetContinuityReq(gmCamObject) & 8).ToString() + @"
", ref bw);
            WriteStringUTF8(tagNames[@"Comment"] + @",CAMCompileType_ONEDIM 2,CAMCompileType_TWODIM 3,EleCAMCompileType_XYVA 4
", ref bw);
            WriteStringUTF8(tagNames[@"Comment"] + @",Compilation Format,Elements
", ref bw);
            WriteStringUTF8(tagNames[@"Data Type"] + @"," + GetStringByType(typeof(int)) + @"," + GetStringByType(gmCamObject.Properties.Points.GetType()) + @"
", ref bw);
            // The compile type is stored as its integer value, followed by the number of elements.
            WriteStringUTF8(tagNames[@"CompileF"] + @"," + ((int)gmCamObject.Properties.CompileType).ToString() + @"," + gmCamObject.Properties.Points.ToString()+ @"
", ref bw);
            WriteStringUTF8(tagNames[@"End"] + @"," + tagNames[@"CamProperty"] + @"

", ref bw);

            //写Graph settings
            WriteStringUTF8(tagNames[@"Start"] + @"," + tagNames[@"GraphSettings"] + @"
", ref bw);
            WriteStringUTF8(tagNames[@"Comment"] + @",Automatic setting,Scale
", ref bw);
            WriteStringUTF8(tagNames[@"Data Type"] + @"," + GetStringByType(gmCamObject.IsAutoSet.GetType()) + @"," + GetStringByType(typeof(double)) + @"
", ref bw);
            // Empty graph settings are written as fixed defaults: a distance of 20, a slave
            // maximum of 360 and a slave minimum of 0.
            WriteStringUTF8(tagNames[@"MasterPosGS"] + @"," + gmCamObject.IsAutoSet + @"," + ReplaceString(((string.IsNullOrEmpty(gmCamObject.Distance))?"20": gmCamObject.Distance), ".") + @"
", ref bw);
            WriteStringUTF8(tagNames[@"Comment"] + @",Automatic setting,Scale Max,Scale Min
", ref bw);
            WriteStringUTF8(tagNames[@"Data Type"] + @"," + GetStringByType(gmCamObject.IsSlaveAreaAutoSet.GetType()) +
                @"," + GetStringByType(typeof(double)) + @"," + GetStringByType(typeof(double)) + @"
", ref bw);
            WriteStringUTF8($@"{tagNames[@"SlavePosGS"]},{gmCamObject.IsSlaveAreaAutoSet},{ReplaceString(((string.IsNullOrEmpty(gmCamObject.EditorSlaveMaxSetting)) ? "360" : gmCamObject.EditorSlaveMaxSetting), ".")},{ReplaceString(((string.IsNullOrEmpty(gmCamObject.EditorSlaveMinSetting)) ? "0" : gmCamObject.EditorSlaveMinSetting), ".")}
", ref bw);
            WriteStringUTF8(tagNames[@"End"] + @"," + tagNames[@"GraphSettings"] + @"

", ref bw);

            //写Tappet
            WriteStringUTF8(tagNames[@"Start"] + @"," + tagNames[@"Tappet"] + @"
", ref bw);
            WriteStringUTF8(tagNames[@"SubStart"] + @"," + tagNames[@"TappetData"] + @"
", ref bw); 
            WriteStringUTF8(tagNames[@"Comment"] + @",CAMTAPPETACTION_NONE 0,CAMTAPPETACTION_ON 1,CAMTAPPETACTION_OFF 2,CAMTAPPETACTION_INV 3
", ref bw);
            WriteStringUTF8(tagNames[@"Comment"] + @",Track ID,X,Positive,Negative
", ref bw);
            // count again limits the <Data Type> row to a single one, placed before the first
            // tappet. With no tappets, only the sub-group tags and the comments are written.
            for (int i = 0, count = 0; i < gmCamObject.NumberOfTappetTracks; i++)
            {
                ICAMTappetTrack ctt = gmCamObject.GetTappetTrack(i);
                for (int j = 0; j < ctt.NumberOfTappets; j++)
                {
                    ICAMTappet tappet = ctt.GetTappet(j);
                    if (count == 0)
                    {
                        WriteStringUTF8(tagNames[@"Data Type"] + @"," + GetStringByType(ctt.ID.GetType()) + @"," + GetStringByType(tappet.X.GetType()) + @"," + GetStringByType(typeof(int)) + @"," + GetStringByType(typeof(int)) + @"
", ref bw);
                        count++;
                    }
                    // Each tappet row holds the track ID, X, and the integer action types of the
                    // positive and negative passes.
                    WriteStringUTF8(tagNames[@"TappetData"] + @"," 
                            + ctt.ID.ToString() + @"," + ReplaceString(tappet.X.ToString(), ".") + @"," + ((int)tappet.PositivePass.ActionType).ToString() + @"," + ((int)tappet.NegativePass.ActionType).ToString() + @"
", ref bw);
                }
            }

            WriteStringUTF8(tagNames[@"SubEnd"] + @"," + tagNames[@"TappetData"] + @"
", ref bw);
            WriteStringUTF8(tagNames[@"End"] + @"," + tagNames[@"Tappet"] + @"
", ref bw);

            // Closing bw also closes the FileStream it wraps.
            bw.Close();
            return true;
        }
        /// <summary>
        /// Imports a two-column X/Y text file into co as a chain of Poly5 segments with automatic
        /// velocity and acceleration. The user chooses how many points to keep, and cancelling that
        /// dialog returns true without touching the object. Returns false when the file cannot be
        /// read, when X decreases from one accepted line to the next, or when no more than two
        /// points were found.
        /// </summary>
        public bool ReadASCIIFile(ICAMObject co, string str)
        {
            IGMCAMObject gmCamObject = co as IGMCAMObject;
            if (gmCamObject == null) return false;

            IConverterFromIEC converter = APEnvironment.LanguageModelMgr.GetConverterFromIEC();
            ArrayList xs = new ArrayList();
            ArrayList ys = new ArrayList();
            // The start values lie far outside the expected data, so the first accepted point
            // replaces them.
            double xMin = 10000000000.0;
            double xMax = -10000000000.0;
            double yMin = 10000000000.0;
            double yMax = -10000000000.0;
            try
            {
                using (System.IO.StreamReader sr = new System.IO.StreamReader(str))
                while (!sr.EndOfStream)
                {
                    string line = sr.ReadLine();

                    // The separator is the first ';', else the first tab, else the first comma,
                    // and it may be neither the first nor the last character of the line. Example:
                    // "10;2.5" gives X 10 and Y 2.5, while ";5" and a line with no separator are
                    // ignored.
                    int i = line.IndexOf(';');
                    if (i == -1) i = line.IndexOf('\t');
                    if (i == -1) i = line.IndexOf(',');

                    if ((i > 0) && (i < (line.Length - 1)))
                    {
                        string temp1 = line.Substring(0, i);
                        string temp2 = line.Substring(i + 1);
                        double X = 0.0;
                        double Y = 0.0;

                        try
                        {
                            object result;
                            TypeClass typeClass;

                            // A value without '.' is parsed as a whole number, and anything else
                            // through the IEC real converter. If parsing throws, the line is
                            // skipped.
                            if (temp1.IndexOf('.') == -1)
                            {
                                X = long.Parse(temp1);
                            }
                            else
                            {
                                converter.GetReal(temp1, out result, out typeClass);
                                X = (double)result;
                            }

                            if (temp2.IndexOf('.') == -1)
                            {
                                Y = long.Parse(temp2);
                            }
                            else
                            {
                                converter.GetReal(temp2, out result, out typeClass);
                                Y = (double)result;
                            }
                        }
                        catch { continue; }
                        // X must never decrease. Equal X values are accepted, but a single smaller
                        // value rejects the whole file.
                        if (xs.Count > 0 && (double)xs[xs.Count - 1] > X) return false;

                        xs.Add(X);
                        ys.Add(Y);
                        xMin = Math.Min(xMin, X);
                        xMax = Math.Max(xMax, X);
                        yMin = Math.Min(yMin, Y);
                        yMax = Math.Max(yMax, Y);
                    }
                }
            }
            catch
            {
                return false;
            }

            // At least three lines must parse.
            if (xs.Count <= 2) return false;

            // The dialog offers any count from 2 up to all parsed points and defaults to keeping
            // every point.
            NumberPointsDialog dlg = new NumberPointsDialog();
            dlg.Min = 2;
            dlg.Max = xs.Count;
            dlg.Value = xs.Count;
            if (dlg.ShowDialog(APEnvironment.FrameForm) != DialogResult.OK) return true;

            int iMaxPoints = dlg.Value;
            // Interior points are thinned out evenly. Indices are visited from the second-to-last
            // down to 1, so the first and last points always stay, and a removal never shifts an
            // index still to be visited. Example: reducing 10 points to 6 gives iDiff 4 over 8
            // candidates, and the test removes indices 8, 6, 4 and 2.
            int iNumberOfSegments = xs.Count - 2;
            int iDiff = xs.Count - iMaxPoints;
            if (iDiff > 0)
            {
                int iCount = 0;
                for (int i = iNumberOfSegments; i > 0; --i)
                {
                    // A point is removed once iDiff × visited / iNumberOfSegments reaches iCount +
                    // 1/2, where visited counts the indices checked so far including this one.
                    // This keeps the removals at the running share rounded to the nearest whole
                    // number.
                    if ((2 * iCount + 1) * iNumberOfSegments <=
                        2 * iDiff * (iNumberOfSegments - i + 1))
                    {
                        xs.RemoveAt(i);
                        ys.RemoveAt(i);
                        ++iCount;
                    }
                }
            }
            // Periodic is suspended while the segments are rebuilt; if it was on, it is restored
            // afterwards with a fixed period of 360.
            bool bPeriodic = co.Periodic;
            co.Periodic = false;
            co.Dimension.dMasterStart = xMin;
            // When every X is zero, the master range becomes 0 to 360 instead of an empty range.
            // The slave range can only grow to take in the imported Y values; it never shrinks.
            co.Dimension.dMasterEnd = (xMin == 0.0 && xMax == 0.0) ? 360.0 : xMax;
            co.Dimension.dSlaveStart = Math.Min(co.Dimension.dSlaveStart, yMin);
            co.Dimension.dSlaveEnd = Math.Max(co.Dimension.dSlaveEnd, yMax);

            gmCamObject.ClearAllSegment();
            while (gmCamObject.NumberOfTappetTracks > 0)
                gmCamObject.DeleteObject(gmCamObject.GetTappetTrack(0));

            // When every X is zero, no segments are created and point 0 is reset to the origin
            // with zero velocity and acceleration.
            if (xMin == 0.0 && xMax == 0.0)
            {
                co.GetPoint(0).X = 0.0;
                co.GetPoint(0).Y = 0.0;
                co.GetPoint(0).V = 0.0;
                co.GetPoint(0).A = 0.0;
            }
            else
            {
                // Point 0 is cloned as a template before it is deleted, so each new point keeps
                // its other properties while X, Y, V, A and J are set here.
                var startPoint = (ICAMPoint)co.GetPoint(0).Clone();
                gmCamObject.DeleteObject(gmCamObject.GetPoint(0));

                for (int i = 0; i < xs.Count - 1; i++)
                {
                    // Consecutive points i and i+1 form one segment, so K kept points give K-1
                    // segments.
                    var position = (IGMCAMPoint)startPoint.Clone();
                    var nextPosition = (IGMCAMPoint)startPoint.Clone();

                    position.X = (double)xs[i];
                    position.Y = (double)ys[i];
                    position.V = 0.0;
                    position.IsVautomatic = true;
                    position.A = 0.0;
                    position.IsAautomatic = true;

                    nextPosition.X = (double)xs[i + 1];
                    nextPosition.Y = (double)ys[i + 1];
                    nextPosition.V = 0.0;
                    nextPosition.IsVautomatic = true;
                    nextPosition.A = 0.0;
                    nextPosition.IsAautomatic = true;

                    position.J = 0.0;
                    nextPosition.J = 0.0;
                    gmCamObject.CreateSegment("Poly5", position, nextPosition, new List<double>());
                }
            }
            if (bPeriodic)
            {
                co.Period = 360;
                co.Periodic = true;
            }
            gmCamObject.UpdateSegments();
            return true;
        }

        /// <summary>
        /// Exports iNumberOfPoints samples of the slave curve as "x; y" lines in LReal format,
        /// spaced evenly across the master range from start to end. Returns false on any exception,
        /// including a failure to open the file.
        /// </summary>
        public bool WriteASCIIFile(ICAMObject co, string str, int iNumberOfPoints)
        {
            ICAMObject3 co3 = co as ICAMObject3;
            if (co3 == null) return false;

            IConverterToIEC converter = APEnvironment.LanguageModelMgr.GetConverterToIEC(true, false, DisplayMode.Decimal);

            try
            {
                using (var sw = new StreamWriter(str))
                {

                ICAMArea area = (ICAMArea)co3.Dimension.Clone();
                // A cam with a single point is sampled only at X 0, because both ends of the range
                // are forced to 0.
                if (co3.NumberOfPoints == 1)
                {
                    area.dMasterStart = 0.0;
                    area.dMasterEnd = 0.0;
                }
                for (int i = 0; i < iNumberOfPoints; i++)
                {
                    // Example: a range of 0 to 360 with 5 points gives 0, 90, 180, 270 and 360.
                    // The first and last values are assigned directly, so rounding in the division
                    // cannot move the endpoints. With one point, the only sample written is the
                    // start value.
                    double dx = area.dMasterStart + (area.dMasterEnd - area.dMasterStart)*i/(iNumberOfPoints - 1);
                    if (i == 0)
                    {
                        dx = area.dMasterStart;
                    }
                    else if (i == iNumberOfPoints - 1)
                    {
                        dx = area.dMasterEnd;
                    }

                    sw.Write(converter.GetReal(dx, TypeClass.LReal));
                    sw.Write("; ");
                    sw.WriteLine(converter.GetReal(co3.CalcSlaveValue(dx), TypeClass.LReal));
                    sw.Flush();
                }
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the version of the device that GMObjectsHelper finds for the primary project. It
        /// returns null when there is no primary project, when no such device object exists, or
        /// when the device's version text does not parse.
        /// </summary>
        private Version GetProjectVersion()
        {
            if (_3S.ElreVia.Core.SystemInstances.Engine.Projects.PrimaryProject == null) return null;
            IMetaObject mo = GMObjectsHelper.GetMetaObject(SpecifiedObject.SpecifiedDevice);
            IDeviceObject5 dev;
            if (mo != null && (dev = mo?.Object as IDeviceObject5) != null)
            {
                Version projVersion = null;
                if(Version.TryParse(dev.DeviceIdentificationNoSimulation.Version,out projVersion))
                {
                    return projVersion;
                }
                else return null;
            }
            else return null;            
        }
        /// <summary>
        /// Splits info at ASCII or full-width commas. The pattern is a capturing group, so
        /// Regex.Split also returns the separators, and RemoveAll then drops them. Example:
        /// "Area,0,360" gives Area, 0 and 360, while "a,,b" keeps an empty middle field. A line
        /// with no separator returns false and leaves dinfos unchanged; otherwise dinfos is a new
        /// list on each call.
        /// </summary>
        private bool SplitData(string info, ref List<string> dinfos, string splitRegex = @"(,|，)")
        {
            Regex splitFlag = new Regex(splitRegex);
            if (splitFlag.IsMatch(info))
            {
                dinfos = splitFlag.Split(info).ToList();
                dinfos.RemoveAll(x => splitFlag.IsMatch(x));
                if (dinfos.Count > 0) return true;
            }
            return false;
        }
        /// <summary>
        /// Example: System.Int32 gives Int32. A name with no dot, or one that ends in a dot, is
        /// returned whole.
        /// </summary>
        private string GetStringByType(Type type)
        {
            string retType = type.ToString();
            if (retType.Contains(@".")&&!retType.EndsWith(@"."))
            {
                return retType.Remove(0, retType.LastIndexOf(@".") + 1);
            }
            else
            {
                return retType;
            }
        }

        /// <summary>
        /// Accepts a number only if it is a defined value of type, and a name only if it is a
        /// defined name; anything else throws FormatException. Example: "2" returns the member
        /// whose value is 2 when such a member exists.
        /// </summary>
        private object EnumParse(Type type,string value)
        {
            int vl;
            if (int.TryParse(value, out vl))
            {
                if (Enum.IsDefined(type, vl))
                {
                    return Enum.Parse(type, value);
                }
            }
            else if(Enum.IsDefined(type,value))
            {
                return Enum.Parse(type, value);
            }
            throw new FormatException();
        }

        /// <summary>
        /// For numeric text, returns true with the member when the value is defined, and false with
        /// a null result when it is not. ParseAndWriteData falls back to a default when it gets
        /// that null result.
        /// </summary>
        private bool EnumTryParse(Type type, string value,out object result)
        {
            result = null;
            int vl;
            if (int.TryParse(value, out vl))
            {
                if (Enum.IsDefined(type, vl))
                {
                    result = Enum.Parse(type, value);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                result = Enum.Parse(type, value);
                return false;
            }
        }

        /// <summary>
        /// Writes the raw UTF-8 bytes with no length prefix, unlike BinaryWriter.Write(string), so
        /// the file holds plain text only.
        /// </summary>
        private void WriteStringUTF8(string s, ref BinaryWriter bw)
        {
            if (bw != null)
            {
                byte[] uft8Buf = Encoding.UTF8.GetBytes(s);
                bw.Write(uft8Buf, 0, uft8Buf.Length);
            }            
        }

        /// <summary>
        /// Checks the segment just appended to segmentdatas. "Rotary knife A" is allowed only as
        /// the first segment, and it clears canAddSegment so that every later segment fails; it
        /// must therefore be the only segment in the block.
        /// </summary>
        private bool VerfityRotaryknifeSegmentByLoad(ref bool canAddSegment,ref ArrayList segmentdatas)
        {
            ArrayList temp = (ArrayList)segmentdatas[segmentdatas.Count - 1];
            string type = temp[0].ToString();
            if(type.Equals("Rotary knife A"))
            {
                canAddSegment = false;
                if (segmentdatas.Count > 1) return false;
            }
            else if(!canAddSegment)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// For a "Floating Trapezoid" segment, each value must lie between 1 and 100 minus the
        /// number of values, and the values must add up to exactly 100. Example: five values of 20
        /// pass, while 96,1,1,1,1 fails because 96 is above 95.
        /// </summary>
        private bool VerfitySegmentFTDataByLoad(ref ArrayList segmentdatas)
        {
            ArrayList temp = (ArrayList)segmentdatas[segmentdatas.Count - 1];
            string type = temp[0].ToString();
            if (type.Equals("Floating Trapezoid"))
            {
                List<double> trapezoidData = temp[temp.Count - 1] as List<double>;
                int count = 0;
                for(int i=0;i< trapezoidData.Count;i++)
                {
                    count += (int)trapezoidData[i];
                    if(trapezoidData[i] < 1 || trapezoidData[i] > (99- trapezoidData.Count+1))
                    {
                        return false;
                    }
                    if (i != 0 && (count - trapezoidData[i]) >= count)
                    {
                        return false;
                    }
                }
                if(count!=100)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Accepts points only when it equals one of the string entries of
        /// CommonData.CamPropertyPoints; entries that are not strings never match.
        /// </summary>
        private bool VerfityElementsDataByLoad(string points)
        {
            object[] finalElements = (object[])CommonData.CamPropertyPoints;
            foreach(var item in finalElements)
            {
                string s = item as string;
                if(s!=null && s.Equals(points))
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// 校验load数据是不是符合创建段要求的
        /// </summary>
        private bool VerfityProfileDataByLoad(List<double> profileData,string rotaryKnifeType)
        {
            // Builds the profile segment for the given type name and asks it to range-check each
            // value by its index. An unknown type name gives null and fails.
            RotaryknifeBase rotarykniferange = ProfileSegmentManager.CreaProfileSegment(rotaryKnifeType, profileData);
            if(rotarykniferange == null)return false;
            for(int i=0;i< profileData.Count;i++)
            {
                if(!rotarykniferange.CheckRange(i))
                {
                    return false;
                }
            }
            
            return true;
        }

        /// <summary>
        /// Runs final checks over the applied segments and settings. It walks the segments in
        /// order: it switches XYVA compilation to two-dimensional with a warning when a rotary
        /// knife A or floating trapezoid segment is present, enforces spline 4-3-4 chains, and
        /// requires each segment to run forward and meet the next one. It then clamps tappets into
        /// the master range and repairs a slave display range that is inverted or empty.
        /// </summary>
        private bool VerfityCamFileDataByEnd(IGMCAMObject icamobject,ref Dictionary<string,object> otherParams, ref HashSet<string> warningMsgs,ref string message)
        {
            bool bFindSpline = false;
            for (int i = 0; i < icamobject.NumberOfSegments; i++)
            {
                IGMCAMSegment currentSegment = icamobject.GetSegment(i) as IGMCAMSegment;
                if (icamobject.Properties.CompileType == CAMCompileType.EleCAMCompileType_XYVA && (currentSegment.SegmentType.Equals("Rotary knife A")|| currentSegment.SegmentType.Equals("Floating Trapezoid")))
                {
                    icamobject.Properties.CompileType = CAMCompileType.CAMCompileType_TWODIM;
                    warningMsgs.Add(string.Format(Resources.ReadFileWarnByComplieF, (int)otherParams["segmentStartLineNum"]));
                }

                // A spline chain must start with "Spline 4-3-4 beginning seg", may continue with
                // "Spline 4-3-4", and must end with "Spline 4-3-4 end seg". The check fails on a
                // second beginning inside a chain, on a middle or end segment outside a chain, and
                // on any non-spline segment inside a chain.
                if (currentSegment.SegmentType.Contains("Spline 4-3-4"))
                {
                    message = string.Format(Resources.ReadFileErrorBySegmentSpline, (int)otherParams["segmentStartLineNum"]);
                    if (currentSegment.SegmentType.Equals("Spline 4-3-4 beginning seg"))
                    {
                        if (bFindSpline) return false;
                        else
                        {
                            bFindSpline = true;
                        }
                    }
                    else if (currentSegment.SegmentType.Equals("Spline 4-3-4"))
                    {
                        if (!bFindSpline) return false;
                    }
                    else if (currentSegment.SegmentType.Equals("Spline 4-3-4 end seg"))
                    {
                        if (!bFindSpline) return false;
                        bFindSpline = false;
                    }
                    else
                    {
                        if (bFindSpline) return false;
                    }
                }
                else
                {
                    if (bFindSpline)
                    {
                        message = string.Format(Resources.ReadFileErrorBySegmentSpline,(int)otherParams["segmentStartLineNum"]);
                        return false;
                    }
                }
                //实际需要更新到muti画图中的数据，这里保证读取的cam数据的有效性

                IGMCAMSegment nextSegment = icamobject.GetSegment(i + 1) as IGMCAMSegment;
                IGMCAMPoint sp = currentSegment.StartPoint as IGMCAMPoint;
                IGMCAMPoint ep = currentSegment.EndPoint as IGMCAMPoint;
                // For the last segment, its own end point stands in for the next start, so only
                // the forward and minimum-length checks apply to it.
                IGMCAMPoint np = i ==
                    icamobject.NumberOfSegments - 1
                        ? currentSegment.EndPoint as IGMCAMPoint
                        : nextSegment.StartPoint as IGMCAMPoint;
                //检验数据正常性
                if ((sp.X >= ep.X || ep.X != np.X) || (ep.X - sp.X < 0.00001))
                {
                    message = string.Format(Resources.ReadFileErrorBySegmentOrder,(int)otherParams["segmentStartLineNum"]);
                    return false;
                }
                otherParams["segmentStartLineNum"] = (int)otherParams["segmentStartLineNum"] + 1;
            }
            // A chain that is still open after the last segment fails.
            if (bFindSpline)
            {
                message = string.Format(Resources.ReadFileErrorBySegmentSpline, (int)otherParams["segmentStartLineNum"]);
                return false;
            }
            IGMCAMSegment firstSegment = icamobject.GetSegment(0) as IGMCAMSegment;
            IGMCAMSegment lastSegment = icamobject.GetSegment(icamobject.NumberOfSegments - 1) as IGMCAMSegment;

            // With no segments or only one, tappets are clamped to 0–360; otherwise they are
            // clamped between the first segment's start X and the last segment's end X. Example: a
            // range of 0–270 moves a tappet at 300 to 270.
            double dMasterstart = (firstSegment == null || icamobject.NumberOfSegments == 1) ? 0.0 : firstSegment.StartPoint.X;
            double dMasterend = (firstSegment == null || icamobject.NumberOfSegments == 1) ? 360.0 : lastSegment.EndPoint.X;

            //检验凸轮tappet数据有效性,设置tappet越界控制到凸轮范围内
            for (int i = 0; i < icamobject.NumberOfTappetTracks; i++)
            {
                ICAMTappetTrack currentTrack = icamobject.GetTappetTrack(i);
                for (int j = 0; j < currentTrack.NumberOfTappets; j++)
                {
                    ICAMTappet tappet = currentTrack.GetTappet(j);
                    if (tappet.X < dMasterstart) tappet.X = dMasterstart;
                    else if (tappet.X > dMasterend) tappet.X = dMasterend;
                }
            }

            // For the slave display range, an inverted pair is swapped, and an equal pair gets
            // maximum = minimum + 1. Example: 100 and 100 become 101 and 100. The settings pass
            // through Parse, so text that does not parse throws here.
            if(Parse((string)icamobject.EditorSlaveMaxSetting)<=Parse((string)icamobject.EditorSlaveMinSetting))
            {
                if(Parse((string)icamobject.EditorSlaveMaxSetting) == Parse((string)icamobject.EditorSlaveMinSetting))
                {
                    icamobject.EditorSlaveMaxSetting = (Parse((string)icamobject.EditorSlaveMaxSetting) + 1).ToString();
                }
                else
                {
                    string temp = (string)icamobject.EditorSlaveMaxSetting;
                    icamobject.EditorSlaveMaxSetting= (string)icamobject.EditorSlaveMinSetting;
                    icamobject.EditorSlaveMinSetting = temp;
                }
            }

            return true;
        }
        /// <summary>
        /// The Version entry must exist and be true. Every other required group, and the Area,
        /// SegmentData, profile-type, CompileF, Transition, ContinueC, MasterPosGS and SlavePosGS
        /// tags, only needs to have been seen, whatever its value. Each missing part sets its own
        /// message.
        /// </summary>
        private bool VerifyCamOnlineFileReadResult(ref Dictionary<string,bool> result, ref string msg)
        {
            if(!result.ContainsKey(tagNames[@"Version"]) || !result[tagNames[@"Version"]])
            {
                msg = Resources.ReadFileFailedByVersionLackData;
                return false;
            }

            string[] necessaryTagGroups = new string[]
            {
                tagNames[@"Version"],
                tagNames[@"SegmentInfo"],
                tagNames[@"Profile"],
                tagNames[@"CamProperty"],
                tagNames[@"GraphSettings"],
                tagNames[@"Tappet"],
            };
            foreach(var iterator in necessaryTagGroups)
            {
                if(!result.ContainsKey(iterator))
                {
                    msg = Resources.ReadFileFailedByLackTagGroups;
                    return false;
                }
            }
            
            if(!result.ContainsKey(tagNames[@"Area"])|| !result.ContainsKey(@"SegmentData"))
            {
                msg = Resources.ReadFileFailedBySegmentInfoLackData;
                return false;
            }

            // Every profile type known to ProfileSegmentManager must have a row in the Profile
            // group.
            foreach (var iterator in ProfileSegmentManager.ProfileTypes.Values)
            {
                if (!result.ContainsKey(iterator))
                {
                    msg = Resources.ReadFileFailedByProfileLackData;
                    return false;
                }
            }

            if ((!result.ContainsKey(tagNames[@"CompileF"])|| !result.ContainsKey(tagNames[@"Transition"]))|| !result.ContainsKey(tagNames[@"ContinueC"]))
            {
                msg = Resources.ReadFileFailedByCamPropetryLackData;
                return false;
            }
            
            if (!result.ContainsKey(tagNames[@"MasterPosGS"])|| !result.ContainsKey(tagNames[@"SlavePosGS"]))
            {
                msg = Resources.ReadFileFailedByGraphSettingLackData;
                return false;
            }

            return true;
        }
        /// <summary>
        /// These Write helpers format a value with the IEC converter and store it through
        /// WriteString as a 40-byte ASCII field. The Read helpers reverse this with a field width
        /// that defaults to 40, and the legacy reader passes 20.
        /// </summary>
        private void WriteBoolean(bool b, ref BinaryWriter bw)
        {
            WriteString(APEnvironment.LanguageModelMgr.GetConverterToIEC(false, false, DisplayMode.Decimal)
                .GetBoolean(b), ref bw);
        }
        private void WriteSignedInteger(int i, ref BinaryWriter bw)
        {
            WriteString(APEnvironment.LanguageModelMgr.GetConverterToIEC(false, false, DisplayMode.Decimal)
                .GetInteger(i, TypeClass.DInt), ref bw);
        }
        private void WriteUnSignedInteger(uint i, ref BinaryWriter bw)
        {
            WriteString(APEnvironment.LanguageModelMgr.GetConverterToIEC(false, false, DisplayMode.Decimal)
                .GetInteger(i, TypeClass.UInt), ref bw);
        }
        private void WriteUnsignedLong(ulong ul, ref BinaryWriter bw)
        {
            WriteString(APEnvironment.LanguageModelMgr.GetConverterToIEC(false, false, DisplayMode.Decimal)
                .GetInteger(ul, TypeClass.ULInt), ref bw);
        }
        private void WriteDouble(double d, ref BinaryWriter bw)
        {
            WriteString(APEnvironment.LanguageModelMgr.GetConverterToIEC(true, false, DisplayMode.Decimal)
                .GetReal(d, TypeClass.LReal), ref bw);
        }
        /// <summary>
        /// Text longer than 40 bytes is cut at 40, and shorter text is padded with zero bytes, so
        /// every field takes exactly 40 bytes. ASCIIEncoding turns characters outside ASCII into
        /// '?'.
        /// </summary>
        private void WriteString(string s, ref BinaryWriter bw)
        {

            byte[] asc = new ASCIIEncoding().GetBytes(s);
            bw.Write(asc, 0, Math.Min(asc.Length, 40));
            byte[] b = new byte[40 - Math.Min(asc.Length, 40)];
            for (int i = 0; i < b.Length; i++) b[i] = 0;
            bw.Write(b, 0, b.Length);
        }
        /// <summary>
        /// Reads v bytes, or fewer at the end of the stream, and decodes them as ASCII, padding
        /// bytes included.
        /// </summary>
        private string ReadString(ref BinaryReader br,int v = 40)
        {
            byte[] asc = br.ReadBytes(v);
            return new ASCIIEncoding().GetString(asc);

        }
        private bool ReadBoolean(ref BinaryReader br)
        {
            return APEnvironment.LanguageModelMgr.GetConverterFromIEC().GetBoolean(ReadString(ref br));
        }
        /// <summary>
        /// Convert.ToInt32 throws OverflowException when the parsed value does not fit in an int.
        /// </summary>
        private int ReadSignedInteger(ref BinaryReader br,int v = 40)
        {
            object result;
            TypeClass typeClass;
            APEnvironment.LanguageModelMgr.GetConverterFromIEC().GetInteger(ReadString(ref br, v), out result, out typeClass);
            return Convert.ToInt32(result);
        }
        private ulong ReadUnsignedLong(ref BinaryReader br, int v = 40)
        {
            object result;
            TypeClass typeClass;
            APEnvironment.LanguageModelMgr.GetConverterFromIEC().GetInteger(ReadString(ref br, v), out result, out typeClass);
            return Convert.ToUInt64(result);
        }
        /// <summary>
        /// Text without '.' is read as a whole number through long.Parse; any other text goes
        /// through the IEC real converter.
        /// </summary>
        private double ReadDouble(ref BinaryReader br, int v = 40)
        {
            IConverterFromIEC converter = APEnvironment.LanguageModelMgr.GetConverterFromIEC();
            string s = ReadString(ref br, v);
            if (s.IndexOf('.') == -1)
                return long.Parse(s);
            object result;
            TypeClass typeClass;
            converter.GetReal(s, out result, out typeClass);
            return (double)result;
        }
        /// <summary>
        /// Reads the whole stream line by line into camFileData, keyed by 1-based line number;
        /// blank lines are counted but not stored, and neither are lines without a comma. Each
        /// group goes into tagGroupData as [level, start line, end line], with level 1 for
        /// START/END, level 2 for SUBSTART/SUBEND, and -1 for a line not yet found. A group tag
        /// must have exactly two fields, as in "START,Tappet". The stream is closed on return, and
        /// any exception gives false.
        /// </summary>
        private bool LoadCamFile(FileStream fileStream,ref Dictionary<int,List<string>> camFileData,ref Dictionary<string, List<int>> tagGroupData, Encoding encoding)
        {
            if (fileStream == null || !fileStream.CanRead || encoding == null) return false;
            StreamReader sr = null;
            try
            {
                sr = new StreamReader(fileStream, encoding);
                string line = sr.ReadLine();
                int iLineCount = 1;
                List<string> dataInfos = new List<string>();
                camFileData = new Dictionary<int, List<string>>();
                tagGroupData = new Dictionary<string, List<int>>();
                while (line!=null)
                {
                    if (!string.IsNullOrWhiteSpace(line))
                    {
                        if (SplitData(line, ref dataInfos))
                        {
                            camFileData.Add(iLineCount, dataInfos);
                            // For START, only the first start counts, and a repeated START is
                            // ignored once a start line is recorded. If an END came first, the
                            // START takes over and clears that end. Example: START,Tappet at 30,
                            // END,Tappet at 40 and START,Tappet at 50 keep the range 30–40.
                            if (dataInfos[0].Trim().Equals(tagNames[@"Start"]) && dataInfos.Count == 2)
                            {
                                if (!tagGroupData.ContainsKey(dataInfos[1]))
                                {
                                    tagGroupData.Add(dataInfos[1].Trim(), new List<int>() { 1, iLineCount, -1});
                                }
                                else if(tagGroupData[dataInfos[1]][1] == -1)
                                {
                                    tagGroupData[dataInfos[1]][1] = iLineCount;
                                    tagGroupData[dataInfos[1]][2] = -1;
                                }
                            }
                            else if (dataInfos[0].Trim().Equals(tagNames[@"End"]) && dataInfos.Count == 2)
                            {
                                if (!tagGroupData.ContainsKey(dataInfos[1]))
                                {
                                    tagGroupData.Add(dataInfos[1], new List<int>() { 1, -1, iLineCount });
                                }
                                // An END sets the end line only when a start exists and no end is
                                // recorded yet; an END that comes before its START is cleared once
                                // that START appears.
                                if(tagGroupData.ContainsKey(dataInfos[1]) && tagGroupData[dataInfos[1]][1] != -1 && tagGroupData[dataInfos[1]][2] == -1)
                                {
                                    tagGroupData[dataInfos[1]][2] =  iLineCount;
                                }
                            }
                            else if (dataInfos[0].Trim().Equals(tagNames[@"SubStart"]) && dataInfos.Count == 2)
                            {
                                if (!tagGroupData.ContainsKey(dataInfos[1]))
                                {
                                    tagGroupData.Add(dataInfos[1].Trim(), new List<int>() { 2, iLineCount, -1 });
                                }
                                else if (tagGroupData[dataInfos[1]][1] == -1)
                                {
                                    tagGroupData[dataInfos[1]][1] = iLineCount;
                                    tagGroupData[dataInfos[1]][2] = -1;
                                }
                            }
                            else if (dataInfos[0].Trim().Equals(tagNames[@"SubEnd"]) && dataInfos.Count == 2)
                            {
                                if (!tagGroupData.ContainsKey(dataInfos[1]))
                                {
                                    tagGroupData.Add(dataInfos[1], new List<int>() { 2, -1, iLineCount });
                                }
                                // A SUBEND sets the end line only while no end is recorded.
                                if (tagGroupData.ContainsKey(dataInfos[1]) && tagGroupData[dataInfos[1]][2]==-1)
                                {
                                    tagGroupData[dataInfos[1]][2] = iLineCount;
                                }
                            }
                        }
                    }
                    iLineCount++;
                    line = sr.ReadLine();
                }
                return true;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
                return false;
            }
            finally
            {
                // Closing the StreamReader also closes fileStream, so the caller's stream is
                // closed once this method returns.
                if (sr != null) sr.Close();
                fileStream.Close();
            }
        }
        /// <summary>
        /// Filters tagGroupData down to the groups the reader understands. Unknown names are
        /// dropped, a level-1 group missing its start or end fails the read, and an incomplete or
        /// misplaced level-2 group is dropped without a message. A kept group may not contain group
        /// tags of its own level. Dropped names are removed only after the loop, because the loop
        /// is enumerating the dictionary.
        /// </summary>
        private bool CheckCamFileData(ref Dictionary<int, List<string>> camFileData, ref Dictionary<string, List<int>> tagGroupData, ref string msg)
        {
            // With no group tags at all, the method fails without setting a message.
            if (tagGroupData == null || tagGroupData.Count <= 0) return false;
            int iLevelTag = 0;
            int iStart = -1;
            int iEnd = -1;

            List<string> delTags = new List<string>();
            string[] startLevel2Tags = new string[] { tagNames[@"Start"], tagNames[@"End"] };
            string[] startLevel3Tags = new string[] { tagNames[@"SubStart"], tagNames[@"SubEnd"] };

            foreach (var tag in tagGroupData.Keys)
            {
                // A name is accepted if it is a first-level group or any tagNames value, so the
                // sub-groups SegmentData and TappetData pass here.
                if (!(firstLevelTags.Values.Contains(tag)||tagNames.Values.Contains(tag)))
                {
                    delTags.Add(tag);
                    continue;
                }

                iLevelTag = tagGroupData[tag][0];
                iStart = tagGroupData[tag][1];
                iEnd = tagGroupData[tag][2];

                if(iStart == -1 || iEnd == -1)
                {
                    if(iLevelTag!=1)
                    {
                        delTags.Add(tag);
                        continue;
                    }
                    else
                    {
                        msg = string.Format(Resources.ReadFileFailedByTagGroupsFormatError, tag);
                        return false;
                    }
                }

                if (iLevelTag>1)
                {
                    string relationTagName = string.Empty;
                    string findNameTemp = tag;
                    int i;
                    for (i=iLevelTag;i>1;i--)
                    {                       
                        if (tagRelation.TryGetValue(findNameTemp, out relationTagName))
                        {
                            if ((!delTags.Contains(relationTagName)&&!delTags.Contains(findNameTemp))
                                &&
                                (
                                tagGroupData.ContainsKey(findNameTemp)&&tagGroupData.ContainsKey(relationTagName)
                                &&
                                (tagGroupData[findNameTemp][1] >= tagGroupData[relationTagName][1] 
                                && tagGroupData[findNameTemp][1] <= tagGroupData[relationTagName][2]
                                && tagGroupData[findNameTemp][2] >= tagGroupData[relationTagName][1]
                                && tagGroupData[findNameTemp][2] <= tagGroupData[relationTagName][2]
                                )
                                )
                                )
                            {
                                findNameTemp = relationTagName;
                                continue;
                            }
                            else
                            {
                                break;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                    if(i!=1 || !firstLevelTags.ContainsKey(relationTagName))
                    {
                        if(!delTags.Contains(tag))  delTags.Add(tag);
                        continue;
                    }

                }

                // The lines between the group's start and end are scanned for tags of the same
                // level: START or END inside a level-1 group, or SUBSTART or SUBEND inside a
                // level-2 group, fails the read. The raw first field is compared without trimming.
                for (int i=iStart+1;i<iEnd;i++)
                {
                    if (!camFileData.ContainsKey(i))
                    {
                        continue;
                    }
                    if (iLevelTag == 1)
                    {
                        if (startLevel2Tags.Contains(camFileData[i][0]))
                        {
                            msg = msg = string.Format(Resources.ReadFileFailedByTagGroupsFormatError, tag);
                            return false;
                        }
                    }
                    else if (iLevelTag == 2)
                    {
                        if (startLevel3Tags.Contains(camFileData[i][0]))
                        {
                            msg = string.Format(Resources.ReadFileFailedByTagGroupsFormatError,tag);
                            return false;
                        }
                    }              
                    
                }
            }

            foreach(var delTag in delTags)
            {
                if(tagGroupData.ContainsKey(delTag))
                {
                    tagGroupData.Remove(delTag);
                }
            }

            return true;
        }
        /// <summary>
        /// Applies one group to icamObject by scanning its lines from tagGroupData[1] to
        /// tagGroupData[2] in order, and records in readResult what was read. Returns -1 with
        /// message set on any error. Returns 1 once a valid version, segments or tappets were
        /// applied, and 0 otherwise, including for groups that did change the object, such as
        /// Profile and CamProperty. The SegmentData and TappetData rows are collected first and
        /// applied after the scan.
        /// </summary>
        private int ParseAndWriteData(string tagGroupName, List<int> tagGroupData,
            Dictionary<int,List<string>> camFileData, ref Dictionary<string, bool> readResult, ref IGMCAMObject icamObject,ref string message,
            ref HashSet<string> warningMsgs, ref Dictionary<string, object> otherParams)
        {
            // Missing input returns 0 rather than -1, so ReadCamFile goes on with the next group.
            if(string.IsNullOrWhiteSpace(tagGroupName) || tagGroupData == null || tagGroupData.Count <= 0
                || camFileData == null || camFileData.Count <= 0 || icamObject == null || readResult == null)
            {
                return 0;
            }

            Version projVer = null;
            Version camVer = null;
            ArrayList segmentdatas = new ArrayList();
            int iLine = 0;
            int segmentStartLine = (int)otherParams["segmentStartLineNum"];
            RotaryknifeBase rotaryknifeBase = null;
            string tagName = "Unknown";
            // Template for every segment point read, so properties that the file does not store
            // come from the existing first point.
            ICAMPoint endPoint = (ICAMPoint)icamObject.GetPoint(0).Clone();
            bool canAddSegment = true;
            try
            {                
                // Both tag lines are included in the scan, and line numbers with no stored fields
                // are skipped.
                for (iLine = tagGroupData[1]; iLine <= tagGroupData[2]; iLine++)
                {
                    if(!camFileData.ContainsKey(iLine))
                    {
                        continue;
                    }
                    tagName = camFileData[iLine][0];
                    //根据tagGroup来分类参数赋值
                    if (tagGroupName == tagNames[@"Version"])
                    {
                        // Only the first ProjectVer and the first CamObjectVer row count, and each
                        // needs exactly two fields. Version.Parse throws for bad text, and the
                        // catch below turns that into a positioned format message.
                        if (!readResult.ContainsKey(tagNames[@"ProjectVer"]) && 
                            camFileData[iLine][0].Equals(tagNames[@"ProjectVer"], StringComparison.CurrentCultureIgnoreCase))
                        {
                            if (camFileData[iLine].Count == 2)
                            {
                                projVer = Version.Parse(camFileData[iLine][1].Trim());
                                ModifyReadResult(ref readResult, tagNames[@"ProjectVer"], true, true);
                            }
                            else
                            {
                                message = string.Format(Resources.ReadFileFailedByDataFormatError, 
                                    tagNames[@"Version"], tagNames[@"ProjectVer"],iLine);
                                return -1;
                            }
                        }
                        if (!readResult.ContainsKey(tagNames[@"CamObjectVer"]) &&
                            camFileData[iLine][0].Equals(@"CamObjectVer",StringComparison.CurrentCultureIgnoreCase))
                        {
                            if (camFileData[iLine].Count == 2)
                            {
                                camVer = Version.Parse(camFileData[iLine][1].Trim());
                                ModifyReadResult(ref readResult, tagNames[@"CamObjectVer"], true, true);
                            }
                            else
                            {
                                message = string.Format(Resources.ReadFileFailedByDataFormatError,
                                    tagNames[@"Version"], tagNames[@"CamObjectVer"], iLine);
                                return -1;
                            }
                        }
                    }

                    else if (tagGroupName == tagNames[@"SegmentInfo"])
                    {
                        // The Area row must be "Area,start,end". Its values pass through Parse, so
                        // the master range is clamped to ±999999.
                        if (camFileData[iLine][0].Trim().Equals(tagNames[@"Area"], StringComparison.CurrentCultureIgnoreCase))
                        {
                            ModifyReadResult(ref readResult, tagNames[@"Area"], false, true);
                            if (!(camFileData[iLine].Count == 3))
                            {
                                message = string.Format(Resources.ReadFileFailedByDataFormatError,
                                    tagNames[@"SegmentInfo"], tagNames[@"Area"], iLine);
                                return -1;
                            }
                            icamObject.Dimension.dMasterStart = Parse(camFileData[iLine][1].Trim());
                            icamObject.Dimension.dMasterEnd = Parse(camFileData[iLine][2].Trim());
                            ModifyReadResult(ref readResult, tagNames[@"Area"], true, true);
                        }
                    }
                    else if (tagGroupName == tagNames[@"Profile"])
                    {
                        // A row whose first field names a profile type known to
                        // ProfileSegmentManager is a profile row; every other row, including
                        // COMMENT and <Data Type>, is skipped. Field 1 is the value count and must
                        // equal the number of fields minus 2. Example: "<type>,3,1,2,3" has five
                        // fields and passes.
                        rotaryknifeBase =
                                ProfileSegmentManager.CreaProfileSegment(camFileData[iLine][0].Trim(), null);
                        if (rotaryknifeBase != null)
                        {
                            ModifyReadResult(ref readResult, camFileData[iLine][0].Trim(), false, false);
                            if (camFileData[iLine].Count < 2 || 
                                    int.Parse(camFileData[iLine][1]) + 2 != camFileData[iLine].Count)
                            {
                                message = string.Format(Resources.ReadFileFailedByDataFormatError,
                                    tagNames[@"Profile"], camFileData[iLine][0].Trim(), iLine);
                                return -1;
                            }

                            List<double> profileData = new List<double>();
                            // A type that was already applied successfully is not parsed again, so
                            // a repeated row only has its field count checked.
                            if ((!readResult.ContainsKey(camFileData[iLine][0].Trim()) ||
                                !readResult[camFileData[iLine][0].Trim()]))
                            {
                                if (!readResult.ContainsKey(camFileData[iLine][0].Trim()))
                                    readResult.Add(camFileData[iLine][0].Trim(), false);

                                // Each value is parsed by the type at the same position in
                                // ProfileDataTypes. Types containing int use int.Parse, types
                                // containing double use the clamped Parse, and a value of any
                                // other type is left out.
                                string[] profileDataTypes = rotaryknifeBase.ProfileDataTypes;
                                for (int i=2;i< camFileData[iLine].Count;i++)
                                {
                                    if (profileDataTypes[i-2].Contains(@"int"))
                                    {
                                        profileData.Add(int.Parse(camFileData[iLine][i].Trim()));
                                    }
                                    else if(profileDataTypes[i-2].Contains(@"double"))
                                    {
                                        profileData.Add(Parse(camFileData[iLine][i].Trim()));
                                    }
                                }
                                if (!VerfityProfileDataByLoad(profileData, camFileData[iLine][0].Trim()))
                                {
                                    message = string.Format(Resources.ReadFileErrorByProfileData,iLine);
                                    return -1;
                                }
                                    
                                // The result of ModifyGMSegmentModelRotaryknife becomes this
                                // type's entry in readResult; a false result still counts as
                                // present in the final check.
                                ModifyReadResult(ref readResult, camFileData[iLine][0].Trim(),
                                     icamObject.ModifyGMSegmentModelRotaryknife(camFileData[iLine][0].Trim(), profileData), true);
                            }
                        }
                    }
                    else if (tagGroupName == tagNames[@"CamProperty"])
                    {
                        if (camFileData[iLine][0].Equals(@"Transition",StringComparison.CurrentCultureIgnoreCase))
                        {
                            ModifyReadResult(ref readResult, tagNames[@"Transition"] ,false, false);
                            if (!(camFileData[iLine].Count == 2))
                            {
                                message = string.Format(Resources.ReadFileFailedByDataFormatError,
                                    tagNames[@"CamProperty"], tagNames[@"Transition"], iLine);
                                return -1;
                            }
                            // bool.Parse accepts True or False in any letter case; any other text
                            // throws and is reported as a format error at this line.
                            icamObject.Periodic = bool.Parse(camFileData[iLine][1].Trim());
                            ModifyReadResult(ref readResult, tagNames[@"Transition"], true, true);
                        }
                        if(camFileData[iLine][0].Equals(@"ContinueC", StringComparison.CurrentCultureIgnoreCase))
                        {
                            ModifyReadResult(ref readResult, tagNames[@"ContinueC"], false, false);
                            if (!(camFileData[iLine].Count == 5))
                            {
                                message = string.Format(Resources.ReadFileFailedByDataFormatError,
                                    tagNames[@"CamProperty"], tagNames[@"ContinueC"], iLine);
                                return -1;
                            }
                            // The four booleans are read from field 4 down to field 1 into a
                            // binary string, so field 1 becomes the lowest bit, matching the bits
                            // 1, 2, 4 and 8 that WriteCamFile emits. Example:
                            // True,False,True,False gives "0101", which is 5.
                            string byteValue = string.Empty;     
                            for(int i=4;i>=1;i--)
                            {
                                byteValue += bool.Parse(camFileData[iLine][i].Trim())?"1":"0";
                            }
                            Common.SetContinuityReq(icamObject, Convert.ToByte(byteValue, 2));
                            ModifyReadResult(ref readResult, tagNames[@"ContinueC"], true, true);

                        }
                        if(camFileData[iLine][0].Equals(@"CompileF", StringComparison.CurrentCultureIgnoreCase))
                        {
                            ModifyReadResult(ref readResult, tagNames[@"CompileF"], false, false);
                            if (!(camFileData[iLine].Count == 3))
                            {
                                message = string.Format(Resources.ReadFileFailedByDataFormatError,
                                    tagNames[@"CamProperty"], tagNames[@"CompileF"], iLine);
                                return -1;
                            }

                            object enumValue;
                            // A defined numeric compile type is applied. For one- and
                            // two-dimensional compilation the element count must be one of the
                            // CommonData.CamPropertyPoints entries; otherwise 128 is used and a
                            // warning is added. An undefined number falls back to two-dimensional
                            // compilation with 128 elements and a warning.
                            if (EnumTryParse(typeof(CAMCompileType), camFileData[iLine][1].Trim(), out enumValue))
                            {
                                icamObject.Properties.CompileType = (CAMCompileType)enumValue;

                                if ((icamObject.Properties.CompileType == CAMCompileType.CAMCompileType_ONEDIM
                                    ||icamObject.Properties.CompileType == CAMCompileType.CAMCompileType_TWODIM) && !VerfityElementsDataByLoad(camFileData[iLine][2].Trim()))
                                {
                                    warningMsgs.Add(string.Format(Resources.ReadFileWarnByElements,iLine));
                                    icamObject.Properties.Points = 128;
                                }
                                else
                                {
                                    icamObject.Properties.Points = int.Parse(camFileData[iLine][2].Trim());
                                }
                                
                            }
                            else if(enumValue == null)
                            {
                                icamObject.Properties.CompileType = CAMCompileType.CAMCompileType_TWODIM;
                                icamObject.Properties.Points = 128;
                                    warningMsgs.Add(string.Format(Resources.ReadFileWarnByPropertyEnum,iLine));
                                
                            }
                            else
                            {
                                throw new FormatException();
                            }
                            ModifyReadResult(ref readResult, tagNames[@"CompileF"], true, true);
                        }
                    }
                    else if (tagGroupName == tagNames[@"GraphSettings"])
                    {
                        if(camFileData[iLine][0].Equals(tagNames[@"MasterPosGS"], StringComparison.CurrentCultureIgnoreCase))
                        {
                            ModifyReadResult(ref readResult, tagNames[@"MasterPosGS"], false, false);
                            if (!(camFileData[iLine].Count == 3))
                            {
                                message = string.Format(Resources.ReadFileFailedByDataFormatError,
                                    tagNames[@"GraphSettings"], tagNames[@"MasterPosGS"], iLine);
                                return -1;
                            }
                            // The row is "MasterPosGS,auto,distance" with exactly three fields.
                            icamObject.IsAutoSet = bool.Parse(camFileData[iLine][1].Trim());
                            // Stored as the parsed and clamped number, so "2000000" becomes
                            // "999999", with '.' as the editor keeps it in any culture.
                            icamObject.Distance = ReplaceString(Parse(camFileData[iLine][2].Trim()).ToString(), ".");
                            ModifyReadResult(ref readResult, tagNames[@"MasterPosGS"], true, true);
                        }
                        if (camFileData[iLine][0].Equals(tagNames[@"SlavePosGS"], StringComparison.CurrentCultureIgnoreCase))
                        {
                            ModifyReadResult(ref readResult, tagNames[@"SlavePosGS"], false, false);
                            if (!(camFileData[iLine].Count == 4))
                            {
                                message = string.Format(Resources.ReadFileFailedByDataFormatError,
                                    tagNames[@"GraphSettings"], tagNames[@"SlavePosGS"], iLine);
                                return -1;
                            }
                            // The maximum and minimum are clamped and normalised to '.' in the
                            // same way as the distance. An inverted or equal pair is corrected
                            // later, in VerfityCamFileDataByEnd.
                            icamObject.IsSlaveAreaAutoSet = bool.Parse(camFileData[iLine][1].Trim());
                            icamObject.EditorSlaveMaxSetting = ReplaceString(Parse(camFileData[iLine][2].Trim()).ToString(), ".");
                            icamObject.EditorSlaveMinSetting = ReplaceString(Parse(camFileData[iLine][3].Trim()).ToString(), ".");
                            ModifyReadResult(ref readResult, tagNames[@"SlavePosGS"], true, true);
                        }
                    }
                    else if (tagGroupName == tagNames[@"TappetData"])
                    {
                        // Rows have the form "TappetData,track ID,X,positive,negative". An
                        // undefined numeric action falls back to CAMTAPPETACTION_ON for the
                        // positive pass and CAMTAPPETACTION_OFF for the negative pass.
                        if(camFileData[iLine][0].Equals(tagGroupName, StringComparison.CurrentCultureIgnoreCase))
                        {
                            if (!(camFileData[iLine].Count == 5))
                            {
                                message = string.Format(Resources.ReadFileFailedByDataFormatError,
                                    tagNames[@"Tappet"], tagNames[@"TappetData"], iLine);
                                return -1;
                            }

                            object enumValuePass;
                            if(!EnumTryParse(typeof(CAMTappetActionType),camFileData[iLine][3].Trim(), out enumValuePass))
                            {
                                if (enumValuePass == null)
                                {
                                    enumValuePass = CAMTappetActionType.CAMTAPPETACTION_ON;
                                }
                                else
                                {
                                    throw new FormatException();
                                }
                            }

                            object enumValueNegetive;
                            if (!EnumTryParse(typeof(CAMTappetActionType),camFileData[iLine][4].Trim(), out enumValueNegetive))
                            {
                                if (enumValueNegetive == null)
                                {
                                    enumValueNegetive = CAMTappetActionType.CAMTAPPETACTION_OFF;
                                }
                                else
                                {
                                    throw new FormatException();
                                }
                            }
                            segmentdatas.Add(new ArrayList {
                                int.Parse(camFileData[iLine][1].Trim()),
                                Parse(camFileData[iLine][2].Trim()),
                                enumValuePass,
                                enumValueNegetive });
                        }
                    }
                    else if (tagGroupName == tagNames[@"SegmentData"])
                    {
                        if (camFileData[iLine][0].Trim().Equals(tagNames[@"SegmentData"], StringComparison.CurrentCultureIgnoreCase))
                        {
                            // A row needs at least 17 fields, and exactly 17 plus the count given
                            // in field 16.
                            if(camFileData[iLine].Count < 17 || camFileData[iLine].Count!= int.Parse(camFileData[iLine][16])+17)
                            {
                                message = string.Format(Resources.ReadFileFailedByDataFormatError,
                                    tagNames[@"SegmentInfo"], tagNames[@"SegmentData"], iLine); 
                                return -1;
                            }
                            // The line of the first segment row is kept for messages, and segment
                            // i is later reported at this line plus i.
                            segmentStartLine = segmentStartLine==-1?iLine: segmentStartLine;
                            IGMCAMPoint startPoint = (IGMCAMPoint)endPoint.Clone();
                            IGMCAMPoint endPointTemp = (IGMCAMPoint)endPoint.Clone();
                            startPoint.X = Parse(camFileData[iLine][1].Trim());
                            startPoint.Y = Parse(camFileData[iLine][2].Trim());
                            startPoint.IsYautomatic = bool.Parse(camFileData[iLine][3].Trim());
                            startPoint.V = Parse(camFileData[iLine][4].Trim());
                            startPoint.IsVautomatic = bool.Parse(camFileData[iLine][5].Trim());
                            startPoint.A = Parse(camFileData[iLine][6].Trim());
                            startPoint.IsAautomatic = bool.Parse(camFileData[iLine][7].Trim());
                            endPointTemp.X = Parse(camFileData[iLine][8].Trim());
                            endPointTemp.Y = Parse(camFileData[iLine][9].Trim());
                            endPointTemp.IsYautomatic = bool.Parse(camFileData[iLine][10].Trim());
                            endPointTemp.V = Parse(camFileData[iLine][11].Trim());
                            endPointTemp.IsVautomatic = bool.Parse(camFileData[iLine][12].Trim());
                            endPointTemp.A = Parse(camFileData[iLine][13].Trim());
                            endPointTemp.IsAautomatic = bool.Parse(camFileData[iLine][14].Trim());
                            int pos = int.Parse(camFileData[iLine][16]);
                            List<double> trapezoidData = null;
                            // A floating trapezoid row must carry exactly 5 or 7 integer values,
                            // and any other count for that type fails. Other segment types may
                            // carry values, but those values are not kept.
                            if ((pos == 5 || pos == 7) && camFileData[iLine].Count - 17 == pos 
                                && camFileData[iLine][15].Trim().Equals(@"Floating Trapezoid"))
                            {
                                trapezoidData = new List<double>();
                                for(int i = 17; i < camFileData[iLine].Count; i++)
                                {
                                    trapezoidData.Add(int.Parse(camFileData[iLine][i].Trim()));
                                }
                            }
                            else if(camFileData[iLine][15].Trim().Equals(@"Floating Trapezoid"))
                            {
                                message = string.Format(Resources.ReadFileErrorBySegmentFT,
                                   iLine); 
                                return -1;
                            }

                            segmentdatas.Add(new ArrayList{
                                camFileData[iLine][15].Trim(),
                                startPoint,
                                endPointTemp,trapezoidData });

                            // Each row is checked as soon as it is appended, so a rotary knife or
                            // trapezoid error stops parsing at that row.
                            if(!VerfityRotaryknifeSegmentByLoad(ref canAddSegment,ref segmentdatas))
                            {
                                message = string.Format(Resources.ReadFileErrorBySegmentRotary);
                                return -1;
                            }

                            if(!VerfitySegmentFTDataByLoad(ref segmentdatas))
                            {
                                message = string.Format(Resources.ReadFileErrorBySegmentFT, iLine);
                                return -1;
                            }
                        }
                    }
                    else
                    {
                        // Any group not handled above, such as the Tappet parent group, removes
                        // all existing tappet tracks and returns 0 at its START line.
                        if(tagGroupName == tagNames[@"Tappet"])
                        {
                            while (icamObject.NumberOfTappetTracks > 0)
                                icamObject.DeleteObject(icamObject.GetTappetTrack(0));
                        }
                        return 0;
                    }
                    
                }

                // The file's project version only has to be present and parseable. The current
                // project version and the object's compile version must also be obtainable;
                // otherwise 0 is returned and isVersionCorrect stays false. The file's
                // CamObjectVer must have the same major number as the object's compile version and
                // may not have a newer minor number; an older minor only adds a warning. Example:
                // object 2.3 accepts 2.1 with a warning, and rejects 2.5 and 3.0.
                if(tagGroupName == tagNames[@"Version"])
                {
                    if(projVer!=null && camVer!=null)
                    {
                        ModifyReadResult(ref readResult, tagNames[@"Version"], true, true);
                        Version currentProjVer = GetProjectVersion();
                        if(currentProjVer == null)
                        {
                            return 0;
                        }
                        Version icamObjectVers = null;
                        if (!Version.TryParse(icamObject.CompileVersion, out icamObjectVers))
                        {
                            return 0;
                        }

                        if(icamObjectVers.Major != camVer.Major)
                        {
                            message = string.Format(Resources.ReadFileFailedByMajorVersion, icamObjectVers.ToString(), camVer.ToString());
                            return -1;

                        }
                        if (icamObjectVers.Minor < camVer.Minor)
                        {
                            message = string.Format(Resources.ReadFileFailedByMinorVersion, icamObjectVers.ToString(), camVer.ToString());
                            return -1;

                        }
                        if (icamObjectVers.Minor > camVer.Minor)
                        {
                            warningMsgs.Add(string.Format(Resources.ReadFileWarningByMinorVersion,
                                    icamObjectVers.ToString(), camVer.ToString()));
                        }

                        otherParams["isVersionCorrect"] = true;
                        return 1;
                    }
                }
                else if(tagGroupName == tagNames[@"SegmentData"])
                {
                    // Point 0 is deleted, and then the collected segments are created in file
                    // order. A failed creation is reported at the first segment line plus its
                    // index. An empty SegmentData block fails as missing segment data.
                    if(segmentdatas!=null && segmentdatas.Count > 0)
                    {
                        icamObject.DeleteObject(icamObject.GetPoint(0));

                        for(int i=0;i< segmentdatas.Count;i++)
                        {
                            ArrayList addSegmendData = segmentdatas[i] as ArrayList;
                            
                            if (!icamObject.CreateSegment( 
                                (string)addSegmendData[0], (ICAMPoint)addSegmendData[1],
                                (ICAMPoint)addSegmendData[2], (addSegmendData[3]==null)?null: (List<double>)addSegmendData[3]))
                            {
                                message = string.Format(Resources.ReadFileErrorBySegmentType, segmentStartLine+i);
                                return -1;
                            }
                        }
                        ModifyReadResult(ref readResult, tagNames[@"SegmentData"], true, true);
                        return 1;
                    }
                    else if(segmentdatas!=null && segmentdatas.Count == 0)
                    {
                        message = Resources.ReadFileFailedBySegmentInfoLackData;
                        return -1;
                    }
                }
                else if(tagGroupName == tagNames[@"TappetData"])
                {
                    // A track is created the first time its ID is used; if creation fails, 0 is
                    // returned and the remaining rows are not applied. Each row inserts one tappet
                    // at its X and sets both pass actions.
                    if (segmentdatas != null && segmentdatas.Count > 0)
                    {
                        ICAMTappet tappet = null;
                        foreach (ArrayList data in segmentdatas)
                        {
                            if (icamObject.GetTappetTrackByID((int)data[0]) == null && !icamObject.AppendTappetTrack((int)data[0]))
                            {
                                return 0;
                            }
                            ICAMTappetTrack tappetTrack = icamObject.GetTappetTrackByID((int)data[0]);
                            tappet = tappetTrack.GetTappet(tappetTrack.InsertTappet((double)data[1]));
                            tappet.PositivePass.ActionType = (CAMTappetActionType)data[2];
                            tappet.NegativePass.ActionType = (CAMTappetActionType)data[3];

                        }
                        ModifyReadResult(ref readResult, tagNames[@"TappetData"], true, true);
                        return 1;
                    }
                }
                return 0;
            }
            catch (Exception ex) when (ex is ArgumentException || ex is FormatException || ex is OverflowException)
            {
                message = string.Format(Resources.ReadFileFailedByDataFormatError,
                    tagGroupName, string.IsNullOrEmpty(tagName)?"Unknown":tagName, iLine);
                return -1;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return -1;
            }
            finally
            {
                // Runs on every exit, so ReadCamFile and VerfityCamFileDataByEnd always see where
                // this group stopped.
                otherParams["segmentStartLineNum"] = segmentStartLine;
                otherParams["tagName"] = tagName;
                otherParams["tagGroupName"] = tagGroupName;
                otherParams["lineNum"] = iLine;
            }
        }

        /// <summary>
        /// Adds key with value if it is absent, and overwrites an existing entry only when
        /// canModify is true. A call with false, false marks a tag as seen without undoing an
        /// earlier success, while true, true records a success.
        /// </summary>
        private void ModifyReadResult(ref Dictionary<string, bool> readResult,string key,bool value,bool canModify = true)
        {
            if(!readResult.ContainsKey(key))
            {
                readResult.Add(key, value);
            }
            else if(canModify)
            {
                readResult[key] = value;
            }

        }
        
        /// <summary>
        /// 清除icam原本的cam数据，由于读取cam数据不成功导致不能改变原有cam配置，需要清除原有cam数据
        /// </summary>
        private void DeleteOriginalCamData(IGMCAMObject icamobject)
        {
            icamobject.ClearAllSegment();
            while (icamobject.NumberOfTappetTracks > 0) icamobject.DeleteObject(icamobject.GetTappetTrack(0));
        }

        /// <summary>
        /// Text without '.' goes through long.Parse, so exponent text without a decimal point
        /// throws FormatException; any other text goes through the IEC real converter. With check
        /// set, results are clamped to ±999999. Example: "1234567" becomes 999999, and "-2000000.5"
        /// becomes -999999.
        /// </summary>
        private double Parse(string s,bool check = true)
        {
            IConverterFromIEC converter = APEnvironment.LanguageModelMgr.GetConverterFromIEC();
            double result;
            if (s.IndexOf('.') == -1)
                result =  long.Parse(s);
            else
            {
                object resultObject;
                TypeClass typeClass;
                converter.GetReal(s, out resultObject, out typeClass);
                result = (double)resultObject;
            }
            if (check)
            {
                if(result < -999999d)
                {
                    result = -999999d;
                }
                else if(result > 999999d)
                {
                    result = 999999d;
                }
            }
            return result;
        }
        /// <summary>
        /// Text in exponent notation is first rewritten as plain decimal text. Then replaces every
        /// character other than a digit or '-' with t.
        /// </summary>
        private string ReplaceString(string s, string t)
        {
            double d;
            // Example: "1E-05" is rewritten as "0.00001" and keeps its '.' when t is "."; "12,5"
            // from a culture with a comma decimal separator becomes "12.5". A value beyond
            // decimal's range keeps its exponent text, so its 'E' is replaced by t as well.
            if (s.IndexOfAny(new[] { 'E', 'e' }) >= 0 && double.TryParse(s, out d) && Math.Abs(d) < (double)decimal.MaxValue)
            {
                s = ((decimal)d).ToString(CultureInfo.InvariantCulture);
            }
            return Regex.Replace(s, "[^0-9-]", t);
        }
        /// <summary>
        /// 凸轮文件的标签
        /// </summary>
        private readonly Dictionary<string, string> tagNames = new Dictionary<string, string>()
        {
            { "Version", "Version"},
            {"ProjectVer","ProjectVer" },
            {"CamObjectVer","CamObjectVer" },

            {"SegmentInfo", "SegmentInfo" },
            {"Area","Area" },
            {"SegmentData", "SegmentData" },
            {"PointData", "PointData" },

            { "Profile", "Profile" },

            { "CamProperty", "CamProperty" },
            {"Transition","Transition" },
            {"ContinueC", "ContinueC" },
            {"CompileF", "CompileF" },

            { "GraphSettings", "GraphSettings" },
            { "MasterPosGS","MasterPosGS" },
            { "SlavePosGS","SlavePosGS" },

            { "Tappet", "Tappet" },
            { "TappetData", "TappetData" },

            { "Comment", "COMMENT" },
            { "Data Type", "<Data Type>" },
            { "Start", "START" },
            { "End", "END" },
            { "SubStart", "SUBSTART" },
            { "SubEnd", "SUBEND" }
        };
        /// <summary>
        /// 一级标签，Version、Profile、CamProperty、GraphSettings、Tappet、SegmentInfo
        /// </summary>
        private readonly Dictionary<string, string> firstLevelTags = new Dictionary<string, string>
        {
            { "Version","Version"},
            { "Profile","Profile"},
            { "CamProperty","CamProperty"},
            { "GraphSettings","GraphSettings"},
            { "Tappet","Tappet"},
            { "SegmentInfo","SegmentInfo"}
        };
        /// <summary>
        /// 读取文件有些标签组和标签需要依赖于其他标签组
        /// </summary>
        private readonly Dictionary<string, string> tagRelation = new Dictionary<string, string>
        {
            { "SegmentData","SegmentInfo"},
            { "TappetData","Tappet" }
        };
    }
}
