/*
 * Identifies the CAM command category by the GUID in its TypeGuid attribute and takes its display
 * text and description from resources.
 */
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using System;
using Lorvolin.GMProgrammer.GMCAMEditor.Properties;


namespace Lorvolin.GMProgrammer.GMCAMEditor
{
    [TypeGuid("{3DE5F53B-E824-4493-AF0B-3919ACFACD8E}")]
    public class CAMCommandCategory : _3S.ElreVia.Core.Commands.ICommandCategory
    {
        public static System.Guid Guid
        {
            get
            {
                // Reads the GUID back from this class's own TypeGuid attribute by reflection, so
                // it matches the attribute above; without the attribute, index 0 would throw.
                return ((_3S.ElreVia.Core.Components.TypeGuidAttribute)(typeof(CAMCommandCategory).GetCustomAttributes(typeof(_3S.ElreVia.Core.Components.TypeGuidAttribute), false)[0])).Guid;
            }
        }

        public string Description
        {
            get
            {
                return Resources.CamCategoryDescription;
            }
        }

        public string Text
        {
            get
            {
                return Resources.CamCategoryText;
            }
        }
    }
}
