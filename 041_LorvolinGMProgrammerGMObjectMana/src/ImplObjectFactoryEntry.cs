/*
 * Pairs an implementation object factory with a GUID so both can travel together as one display
 * item. The constructor checks both values and stores them in read-only-from-outside properties.
 * ToString shows only the factory's name, so the GUID is carried along but never displayed.
 */
using _3S.ElreVia.Core;
using _3S.ElreVia.ImplementationObject;
using System;

namespace Lorvolin.GMProgrammer.GMObjectManagement
{
    /// <summary>
    /// プログラム言語情報エントリクラス
    /// </summary>
    internal class ImplObjectFactoryEntry
    {
        /// <summary>
        /// Guid、Factoryを格納する。
        /// </summary>
        /// <param name="factoryGuid">プログラム言語Guid</param>
        /// <param name="factory">プログラム言語情報</param>
        internal ImplObjectFactoryEntry(Guid factoryGuid,IImplementationObjectFactory factory)
        {
            // Each check only reports an error through the message service. Neither check throws,
            // so an empty GUID or a null factory is still stored by the assignments below.
            if (factoryGuid == Guid.Empty)
            {
                SystemInstances.Engine.MessageService.Error("Program language GUID is empty.");
            }
            if (factory == null)
            {
                SystemInstances.Engine.MessageService.Error("Program language is empty.");
            }

            FactoryGuid = factoryGuid;
            Factory = factory;
        }

        /// <summary>
        /// プログラム言語Guid
        /// </summary>
        public Guid FactoryGuid
        {
            get;
            private set;
        }

        /// <summary>
        /// プログラム言語情報
        /// </summary>
        public IImplementationObjectFactory Factory
        {
            get;
            private set;
        }

        /// <summary>
        /// ToString
        /// </summary>
        /// <returns>Comboに表示する</returns>
        public override string ToString()
        {
            // The displayed text is exactly the factory name, with no GUID or other formatting
            // added.
            return Factory.Name;
        }
    }
}
