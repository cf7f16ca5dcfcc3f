using System;
using System.IO;
using System.Text;
using NetMQ;

namespace FileTransfer
{
  public partial class MessageFrame : IValueReader
  {
    private static readonly byte[] UTF8_BOM = { 0xEF, 0xBB, 0xBF };
    private readonly NetMQMessage _msg;

    /// <summary>
    /// Constructor for deserialization
    /// </summary>
    /// <param name="msg"></param>
    public MessageFrame( NetMQMessage msg )
    {
      _msg = msg;
    }

    /// <summary>
    /// Leaves the readonly _msg null, so a frame built this way never wraps a message.
    /// </summary>
    protected MessageFrame()
        : base()
    {
    }

    /// <summary>
    /// One frame per value. Integers are big-endian (NetMQ's network order), a float is its four
    /// bytes in that order, bool and byte take one byte, strings are UTF-8 and text frames also
    /// start with the UTF-8 BOM.
    /// </summary>
    public NetMQMessage Message
    {
      get { return _msg; }
    }

    /// <summary>
    /// The next frame; consume false leaves it in the message (a peek).
    /// </summary>
    private byte[] Next( bool consume )
    {
      if( _msg.IsEmpty )
      {
        throw new InvalidDataException( "Read past the end of the message" );
      }
      return ( consume ? _msg.Pop() : _msg.First ).ToByteArray();
    }

    public bool ReadBool( bool consume = true ) { return Next( consume )[0] != 0; }

    public byte ReadByte( bool consume = true ) { return Next( consume )[0]; }

    public float ReadFloat( bool consume = true )
    {
      return BitConverter.ToSingle( BitConverter.GetBytes( NetworkOrderBitsConverter.ToInt32( Next( consume ), 0 ) ), 0 );
    }

    public int ReadInt( bool consume = true ) { return NetworkOrderBitsConverter.ToInt32( Next( consume ), 0 ); }

    public long ReadLong( bool consume = true ) { return NetworkOrderBitsConverter.ToInt64( Next( consume ) ); }

    public byte[] ReadBytes( bool consume = true ) { return Next( consume ); }

    public short ReadShort( bool consume = true ) { return NetworkOrderBitsConverter.ToInt16( Next( consume ) ); }

    public string ReadString( bool consume = true ) { return Encoding.UTF8.GetString( Next( consume ) ); }

    public string ReadText( bool consume = true )
    {
      byte[] bytes = Next( consume );
      int start = bytes.Length >= UTF8_BOM.Length && bytes[0] == UTF8_BOM[0] && bytes[1] == UTF8_BOM[1] && bytes[2] == UTF8_BOM[2] ? UTF8_BOM.Length : 0;
      return Encoding.UTF8.GetString( bytes, start, bytes.Length - start );
    }

    public void WriteBool( bool value ) { _msg.Append( new[] { value ? (byte)1 : (byte)0 } ); }

    public void WriteByte( byte value ) { _msg.Append( new[] { value } ); }

    public void WriteFloat( float value )
    {
      _msg.Append( BitConverter.ToInt32( BitConverter.GetBytes( value ), 0 ) );
    }

    public void WriteInt( int value ) { _msg.Append( value ); }

    public void WriteLong( long value ) { _msg.Append( value ); }

    public void WriteBytes( byte[] value ) { _msg.Append( value ?? new byte[0] ); }

    public void WriteShort( short value ) { _msg.Append( NetworkOrderBitsConverter.GetBytes( value ) ); }

    /// <summary>
    /// A null string goes as an empty frame and reads back as "".
    /// </summary>
    public void WriteString( string value ) { _msg.Append( Encoding.UTF8.GetBytes( value ?? "" ) ); }

    public void WriteText( string value )
    {
      byte[] text = Encoding.UTF8.GetBytes( value ?? "" );
      byte[] bytes = new byte[UTF8_BOM.Length + text.Length];
      Buffer.BlockCopy( UTF8_BOM, 0, bytes, 0, UTF8_BOM.Length );
      Buffer.BlockCopy( text, 0, bytes, UTF8_BOM.Length, text.Length );
      _msg.Append( bytes );
    }
  }
}
