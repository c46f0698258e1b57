// Stand-in for the host IDE platform: the host's system instances, reached from everywhere.
using System.Windows.Forms;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Messages;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.Core.Options;
using _3S.ElreVia.Core.TargetSettings;

namespace _3S.ElreVia.Core
{
    public static class SystemInstances
    {
        public static IEngine Engine => Get<IEngine>();

        public static IMessageService MessageService => Engine.MessageService;

        public static IMessageStorage MessageStorage => Get<IMessageStorage>();

        public static IObjectManager ObjectMgr => Get<IObjectManager>();

        public static IOptionStorage OptionStorage => Get<IOptionStorage>();

        public static ILanguageModelManager LanguageModelMgr => Get<ILanguageModelManager>();

        public static IOnlineManager OnlineMgr => Get<IOnlineManager>();

        public static ITargetSettingsManager TargetSettingsMgr => Get<ITargetSettingsManager>();

        public static IWin32Window FrameForm => Engine.Frame?.Form;

        private static T Get<T>() where T : class
        {
            return ComponentManager.Singleton.InstanceFactory.GetSystemInstance<T>();
        }
    }
}
