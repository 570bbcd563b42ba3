// Stand-in for AlexPilotti.FTPS.Common.ESSLSupportMode: which parts of the FTP session must run over SSL.
namespace AlexPilotti.FTPS.Common
{
    using System;

    [Flags]
    public enum ESSLSupportMode
    {
        ClearText = 0,
        CredentialsRequested = 1,
        CredentialsRequired = 2,
        ControlChannelRequested = 4,
        ControlChannelRequired = 8,
        DataChannelRequested = 16,
        DataChannelRequired = 32,
        All = 63
    }
}
