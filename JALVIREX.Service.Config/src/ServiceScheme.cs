namespace JALVIREX.Service.Config
{
    /// <summary>
    /// Describes the WCF host services host scheme
    /// </summary>
    public enum ServiceScheme
    {
        /// <summary>
        /// File System named pipe services
        /// </summary>
        NamedPipes,

        /// <summary>
        /// net.tcp on localhost without security: used under Mono, whose WCF cannot open named pipes.
        /// </summary>
        NetTcp
    }
}
