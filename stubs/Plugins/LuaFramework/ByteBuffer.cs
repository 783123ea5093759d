// Stand-in for ByteBuffer (LuaFramework): a byte buffer handed to Lua (LuaTool.ReadFromPb).
public class ByteBuffer
{
    readonly byte[] data;

    public ByteBuffer(byte[] data)
    {
        this.data = data ?? new byte[0];
    }

    public byte[] ToBytes()
    {
        return (byte[])data.Clone();
    }
}
