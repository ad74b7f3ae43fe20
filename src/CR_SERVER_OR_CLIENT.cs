/*
 * The server and client roles, the same values as CRServerOrClient.
 */
public static class CR_SERVER_OR_CLIENT
{
    public const CRServerOrClient SERVER = CRServerOrClient.Server;
    public const CRServerOrClient CLIENT = CRServerOrClient.Client;
}
