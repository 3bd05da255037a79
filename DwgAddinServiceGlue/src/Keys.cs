/// <summary>
/// Holds a static eight-byte key and IV shared across the program.
/// </summary>
class Keys
{ 
    public static byte[] m_key = new byte[8] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
    public static byte[] m_iv = new byte[8] { 0xFF, 0x34, 0x56, 0x88, 0x90, 0xAB, 0xCD, 0xEF };
}
