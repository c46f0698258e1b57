/*
 * Serializes the editor's current elements into a binary file that the browser page loads.
 * CreateContent opens the file, and each top-level element is then written recursively by
 * AddElemToStream. Each record holds the element's ids, its selection flags, group scaling data
 * and paint commands, followed by its nested children and, for frames, the elements of the first
 * referenced visualization. Frame content is also registered with the shared DataProvider under
 * the frame's id. The sequence of writes is the file layout, so any change must be matched by
 * whatever reads VisualizationData.bin.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Utilities;
using _3S.ElreVia.VisualElem;
using _3S.ElreVia.VisualObject;
using _3S.ElreVia.VisuGenerated;

namespace _3S.ElreVia.VisualEditor.WebBased
{
    internal class BrowserContentCreator
    {
        private readonly VisualEditor _editor;
        private readonly DataProvider _dataProvider;

        internal BrowserContentCreator(VisualEditor editor, DataProvider dataProvider)
        {
            Guard.NotNull(editor, nameof(editor));
            Guard.NotNull(dataProvider, nameof(dataProvider));
            _editor = editor;
            _dataProvider = dataProvider;
        }

        internal void CreateContent()
        {
            // FileMode.Create replaces any earlier file, so each call rewrites the whole content
            // from scratch instead of appending to it.
            using (AuthFileStream fileStream = new AuthFileStream(Path.Combine(CommonFileConstants.WEBVIEW_EDITOR_PATH, "VisualizationData.bin"), FileMode.Create, FileAccess.Write))
            using (BinaryWriter writer = new BinaryWriter(fileStream))
            {
                fileStream.Position = 0;
                CreateVisualizationStream(writer);
                return;
            }
        }

        private void CreateVisualizationStream(BinaryWriter writer)
        {
            foreach (IVisualElem elem in _editor.CurrentVisualElemList)
            {
                AddElemToStream(writer, elem as IVisualElem25);
            }
        }

        /// <summary>
        /// Only the first entry of ContainedVisualizations is written. Frames with no entries, or
        /// whose visualization cannot be found in the primary project, add nothing to the stream.
        /// </summary>
        private void AddFrameToStreamIf(BinaryWriter writer, IVisualElem15 elem)
        {
            if (elem.IsFrame && elem.FrameInformation.ContainedVisualizations.Length > 0)
            {
                var algo = APEnvironment.CreateVisualizationAlgorithmHelper();
                int nHandleProject = APEnvironment.Engine.Projects.PrimaryProject.Handle;
                Guid objGuid;
                int nContainerId;

                if (algo.FindVisualization(elem.FrameInformation.ContainedVisualizations[0], nHandleProject, out nContainerId, out objGuid))
                {
                    var visu = APEnvironment.ObjectMgr.GetObjectToRead(nContainerId, objGuid).Object as IVisualObject;

                    // Registers the referenced visualization with the shared data provider under
                    // the frame element's id before any of its elements are written.
                    _dataProvider.AddVisualObject(visu, elem.Id);
                    foreach (IVisualElem templElem in visu.VisualElemList)
                    {
                        IVisualElem13 templ = templElem as IVisualElem13;
                        if (templ != null)
                        {
                            // The parent link is set only while the template element is written
                            // and is reset to null afterwards, so the template element does not
                            // stay linked to this frame. Template elements that do not implement
                            // IVisualElem13 are skipped.
                            templ.NestedElementParent = elem;
                            // ignoreSelected is true here and is passed to GetSelectionFlags for
                            // these template elements.
                            AddElemToStream(writer, templElem as IVisualElem25, true);
                            templ.NestedElementParent = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes one element record followed by the records of its children, so recursion depth
        /// follows the nesting of groups and frames.
        /// </summary>
        private void AddElemToStream(BinaryWriter writer, IVisualElem25 elem, bool ignoreSelected = false)
        {
            // the array of ids
            List<int> ids = WebBasedUtilities.GetIdListAsInt(elem);
            // The record starts with the id count followed by each id as an int. For example, ids
            // [3, 7] are written as 2, 3, 7.
            writer.Write(ids.Count);
            foreach (int id in ids)
            {
                writer.Write(id);
            }

            // for selection
            writer.Write(WebBasedUtilities.GetSelectionFlags(elem, ignoreSelected));

            // for scaling
            if (elem.ElementName.Equals("Group"))
            {
                // Only elements whose ElementName is exactly "Group" get scaling data. That data
                // is the scaling flags followed by the horizontal and vertical scale factors from
                // the offline renderer.
                ScaledElementProperties scaled = _editor.OfflineRenderer.ScaledElementPropertiesCache[elem];

                writer.Write(WebBasedUtilities.GetScalingFlags(elem, scaled));

                TransformationHelper transfer = _editor.OfflineRenderer.WebBasedEditorScaledTransformationHelper(elem);

                writer.Write(transfer.HorizontalScaleFactor);
                writer.Write(transfer.VerticalScaleFactor);
            }
            else
            {
                // Non-group elements write a single int 0 in place of the scaling block.
                writer.Write(0);
            }

            // the drawing commands
            WritePaintCommandData(writer, elem);

            // in case of a group there are nested elements
            if (elem.NestedElements != null)
            {
                // Children are written after the parent's paint data, depth first. A group holding
                // two leaves produces the group record, then child 1, then child 2.
                foreach (IVisualElem childElem in elem.NestedElements)
                {
                    AddElemToStream(writer, childElem as IVisualElem25);
                }
            }

            // in case of a frame
            AddFrameToStreamIf(writer, elem);
        }

        /// <summary>
        /// Writes nothing when the renderer returns no paint result, so the record then ends after
        /// the scaling block.
        /// </summary>
        private void WritePaintCommandData(BinaryWriter writer, IVisualElem25 elem)
        {
            IGeneratedPaintResult2 paintResult = _editor.OfflineRenderer.DrawVisualElementRaw(elem);
            if (paintResult != null)
            {
                var data = new PaintCommandsResult(paintResult, elem);

                writer.Write(data.Location.X);
                writer.Write(data.Location.Y);
                writer.Write(data.Location.W);
                writer.Write(data.Location.H);
                writer.Write(data.Location.Angle);
                // The center flag is written as int 1 or 0, and the two center values follow only
                // when it is 1.
                writer.Write((int)((data.SelectionInfo.HasCenter) ? 1 : 0));
                if (data.SelectionInfo.HasCenter)
                {
                    writer.Write(data.SelectionInfo.CenterData[0]);
                    writer.Write(data.SelectionInfo.CenterData[1]);
                }

                // PointCount is written even when PointData is null, in which case no point values
                // follow it.
                writer.Write(data.SelectionInfo.PointCount);
                if (data.SelectionInfo.PointData != null)
                {
                    foreach (int point in data.SelectionInfo.PointData)
                    {
                        writer.Write(point);
                    }
                }

                writer.Write(data.CommandCount);
                byte[] bytes = data.Data;
                // The byte length precedes the raw command bytes, so the reader knows how many
                // bytes belong to this element.
                writer.Write(bytes.Length);
                writer.Write(bytes);
            }
        }
    }

}
