using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.AlarmConfigurationObjects.AlarmClass.Wizard
{
    /// <summary>
    /// Holds a IAlarmClassTemplateObject instance and
    /// retrieves its qualified name
    /// </summary>
    public sealed class AlarmClassTemplateWrapper
    {
		private IAlarmClassTemplateObject _object;
		/// <summary>
		/// The qualified name is passed in rather than taken from the object, so it can include a
		/// placeholder prefix.
		/// </summary>
		private string _stQualifiedName;

        /// <summary>
        /// Initializes a new instance of the AlarmClassTemplateWrapper class
        /// </summary>
        /// <param name="obj">the AlarmClassTemplateObject instance</param>
        /// <param name="stQualifiedName">qualified name of instance including placeholder</param>
        internal AlarmClassTemplateWrapper(IAlarmClassTemplateObject obj, string stQualifiedName)
		{
			_object = obj;
			_stQualifiedName = stQualifiedName;
		}

        /// <summary>
        /// Gets the held AlarmClassTemplate object
        /// </summary>
        internal IAlarmClassTemplateObject Object
		{
			get { return _object; }
		}

        /// <summary>
        /// Gets the qualified name of the instance
        /// </summary>
        internal string QualifiedName
		{
            get { return _stQualifiedName; }
		}
	}
}
