/*
 * Command category that shows the resource text GMCategoryText with an empty description.
 */
using System;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;

namespace Lorvolin.GMProgrammer.GMCommon
{
    [TypeGuid("{A216B0DF-3016-49a1-9643-5450AB515848}")]
    public class GMCommadCategory : ICommandCategory
    {
        /// <summary>
        /// Same value as the TypeGuid attribute above; keep the two in step.
        /// </summary>
        public static readonly Guid GUID = new Guid("{A216B0DF-3016-49a1-9643-5450AB515848}");

        public string Text
        {
            get
            {
                return Properties.Resources.GMCategoryText;
            }
        }

        public string Description
        {
            get { return string.Empty; }
        }
    }
}
