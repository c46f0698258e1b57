/*
 * This class keeps a general axis pool in a temporary file so it can be put back later. Save
 * writes the pool to a new temporary file and remembers its name, and Restore reads it back only
 * if that file still exists. Reset deletes the file and clears the name.
 */
using System;
using System.Windows.Forms;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.Utilities;
using _3S.ElreVia.DeviceEditorSoftMotion;

namespace _3S.ElreVia.SoftMotion
{
    class SavedGeneralAxisPool
    {
        private String m_tmpFileName;

        public void Save(int projectHandle, Guid generalAxisPoolGuid)
        {
            // Each Save picks a fresh GUID-named temporary file and replaces the remembered name,
            // so Reset removes only the most recent file.
            m_tmpFileName = APEnvironment.Engine.TemporaryFileService.GetTempFile( Guid.NewGuid().ToString() );
            CH.SaveGeneralAxisPool(m_tmpFileName, projectHandle, generalAxisPoolGuid);
        }

        public void Restore(int projectHandle, Guid generalAxisPoolGuid)
        {
            if (ExistsSaveFile())
            {
                CH.RestoreGeneralAxisPool(m_tmpFileName, projectHandle, generalAxisPoolGuid);
            }
        }

        public void Reset()
        {
            try
            {
                if (ExistsSaveFile())
                {
                    AuthFile.Delete(m_tmpFileName);
                }
            }
            finally
            {
                // Clearing the name in finally means a later Restore or Reset skips the old path
                // even if the delete threw.
                m_tmpFileName = String.Empty;
            }
        }

        private bool ExistsSaveFile()
        {
            return m_tmpFileName != String.Empty && AuthFile.Exists(m_tmpFileName);
        }
    }
}
