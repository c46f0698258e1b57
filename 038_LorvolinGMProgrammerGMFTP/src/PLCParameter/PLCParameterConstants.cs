/*
 * Compile-time constants for the PLC parameter code: seven grid column positions, seven column
 * name strings, and string keys for network and FTP settings. Because they are const, callers copy
 * the values in when they compile, so changing a value means rebuilding the code that uses it.
 */
namespace Lorvolin.GMProgrammer.GMFTP.PLCParameter
{
    class PLCParameterConstants
    {
        /// <summary>
        /// Positions run from 0 to 6 with no gaps. The name constants below follow the same order,
        /// so index 0 lines up with ClmParameter and index 6 with MaxValue.
        /// </summary>
        internal const int GridColumnNameIndex = 0;
        internal const int GridColumnValueIndex = 1;
        internal const int GridColumnParameterKeyIndex = 2;
        internal const int GridColumnTreePathIndex = 3;
        internal const int GridColumnDefaultValueIndex = 4;
        internal const int GridColumnMinValueIndex = 5;
        internal const int GridColumnMaxValueIndex = 6;
        /// <summary>
        /// Names and positions are separate constants with no link between them, so renaming or
        /// reordering a column means editing both sets.
        /// </summary>
        internal const string COLUMNNAMEPAPARAMATERNAME = "ClmParameter";
        internal const string COLUMNNAMEVALUE = "ClmValue";
        internal const string COLUMNNAMEPARAMETERKEY = "ParameterKey";
        internal const string COLUMNNAMETREEKEY = "TreeKey";
        internal const string COLUMNNAMEDEFAULTVALUE = "DefaultValue";
        internal const string COLUMNNAMEMINVALUE = "MinValue";
        internal const string COLUMNNAMEMAXVALUE = "MaxValue";

        /// <summary>
        /// Network keys: one reflection entry, one entry for each LAN port, and IP address, subnet
        /// mask and default gateway keys for each of eth1 and eth2.
        /// </summary>
        internal const string REFNETWORKSETTINGS = "NetworkSettings_t_ReflectionOfNetworkSettings";
        internal const string LANPORT1 = "NetworkSettings_t_eth1_NetworkSettings";
        internal const string LANPORT2 = "NetworkSettings_t_eth2_NetworkSettings";
        internal const string ETH1IPADDRESS = "eth1_NetworkSettings_t_eth1_IPAddress";
        internal const string ETH1SUBNETMASK = "eth1_NetworkSettings_t_eth1_SubnetMask";
        internal const string ETH1DEFAULTGATEWAY = "eth1_NetworkSettings_t_eth1_DefaultGateway";
        internal const string ETH2IPADDRESS = "eth2_NetworkSettings_t_eth2_IPAddress";
        internal const string ETH2SUBNETMASK = "eth2_NetworkSettings_t_eth2_SubnetMask";
        internal const string ETH2DEFAULTGATEWAY = "eth2_NetworkSettings_t_eth2_DefaultGateway";
        internal const string NETWORKSETTING = "2300000001";

        /// <summary>
        /// FTP keys: account user name and password, the SSL/TLS use flag and its password, the
        /// disconnect time, and the enable flag.
        /// </summary>
        internal const string FTPSETTING = "2300000002";
        internal const string FTPACCOUNT = "FtpSetting_t_Account";
        internal const string USERNAME = "FtpAccount_t_UserName";
        internal const string PASSWORD = "FtpAccount_t_Password";
        internal const string FTPSSLTLS = "FtpSetting_t_SslTls";
        internal const string USESSLTLS = "SslTls_t_UseSslTls";
        internal const string SSLTLSPASSWORD = "SslTls_t_Password";
        internal const string FTPDISCONNECTTIME = "FtpSetting_t_FtpDisconnectTime";
        internal const string FTPENABLE = "FtpSetting_t_FtpEnable";
    }
}
