/*
 * Narrows the embedded diff viewer factories offered for an object: for any type assignable to
 * IGMCAMObject, every factory GUID except one is removed from the caller's list, and other types
 * leave the list unchanged.
 */
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.ProjectCompare;
using System;
using System.Collections.Generic;
using Lorvolin.GMCProgrammer.GM.GMCAMObject;

namespace Lorvolin.GMProgrammer.GMCAMEditor
{
    [TypeGuid("{394923C5-3905-4ACB-A3FB-9AFC1A6D1A36}")]
    public class CamCustomizedDiffViewerFactorySelector : _3S.ElreVia.ProjectCompare.ICustomizedEmbeddedDiffViewerFactorySelector
    {
        public void EditEmbeddedDiffViewerFactoryList(IList<Guid> embeddedDiffViewerFactoryGuids,  Type objectType, Type[] embeddedObjectTypes)
        {
            if (typeof(IGMCAMObject).IsAssignableFrom(objectType))
            {
                // Removals are collected first because removing from the list inside the foreach
                // would invalidate its enumerator.
                var guidsToRemove = new List<Guid>();
                foreach (Guid guid in embeddedDiffViewerFactoryGuids)
                {
                    // Guid.ToString() gives lowercase hex without braces, so the literal is
                    // lowercased to compare in that same form.
                    if (!guid.ToString().Equals("78527D86-2692-4979-AF21-EB60A441039C".ToLower()))
                    {
                        guidsToRemove.Add(guid);
                    }
                }
                if (guidsToRemove.Count > 0)
                {
                    foreach (Guid guidRemove in guidsToRemove)
                    {
                        embeddedDiffViewerFactoryGuids.Remove(guidRemove);
                    }
                }
            }
        }
    }
}
