// Stand-in for the Scut network client library: PackageHead (answer head), NetPackage (base of the
// game's SocketPackage) and HttpPackage (named by the game's IHttpCallback). Written from the game's callers.
public class PackageHead
{
    public int CMD { get; set; }
    public int ErrorCode { get; set; }
    public int CurrentPlayers { get; set; }
    public int AllPlayers { get; set; }
    public int Type { get; set; }
}

public class NetPackage
{
}

public class HttpPackage
{
}
