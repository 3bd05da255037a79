namespace JALVIREX.Client.SDK.Common
{
    /// <summary>
    /// How a client (the test base, the harness) reaches the file-operation service: the core in
    /// process (Direct), the WCF service hosted by the client itself (SelfHost), the installed
    /// Windows service (WindowsService), a service started by another host (CustomHost), or a
    /// Windows service that the tests install and control themselves.
    /// </summary>
    public enum JALVIREXServiceStartMode
    {
        Direct,
        SelfHost,
        WindowsService,
        CustomHost,
        Self_ControlledWindowsService,
    }
}
