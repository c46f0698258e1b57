// Stand-in for the host IDE platform: the kinds of image the communication editor asks for.

namespace _3S.ElreVia.DeviceCommunicationEditor
{
    public enum CustomImageType
    {
        GRAPHICMODULE,
        GATEWAYMODULE,
        ONLINECONTROLLER
    }
}
