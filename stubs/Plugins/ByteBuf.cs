// Stand-in for the socket library's buffer type (not available here): IPackage names it and no
// member of it is called, so the type alone.
public class ByteBuf
{
}
