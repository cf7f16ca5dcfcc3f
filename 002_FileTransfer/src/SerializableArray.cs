using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

namespace FileTransfer
{
  /// <summary>
  /// Base for arrays carried in a message frame, a count followed by element data; subclasses
  /// define the layout.
  /// </summary>
  public abstract class SerializableArray<T0> : IEventSubscriber
  {
    private T0[] _items;

    public SerializableArray( IValueReader msg )
      : this( msg, true )
    {
    }

    /// <summary>
    /// Read is called from the base constructor, so subclass constructor bodies have not yet run
    /// when it executes.
    /// </summary>
    public SerializableArray( IValueReader msg, bool serializeCount )
    {
      Read( msg, serializeCount );
    }

    public SerializableArray( T0[] items )
    {
      Items = items;
    }

    #region Public Properties

    public T0[] Items
    {
      get
      {
        return _items;
      }
      set
      {
        _items = value;
      }
    }

    public int Count
    {
      get
      {
        // Throws NullReferenceException if Items is null, for example after construction from a
        // null array.
        return Items.Length;
      }
    }

    /// <summary>
    /// Exposes the indexer to other .NET languages as ItemsIndexer rather than Item.
    /// </summary>
    [IndexerName( "ItemsIndexer" )]
    public T0 this[int index]
    {
      get
      {
        return Items[index];
      }
      set
      {
        Items[index] = value;
      }
    }
    #endregion Public Properties

    #region Public Methods

    public abstract void Read( IValueReader msg, bool serializeCount = true );

    public abstract void Write( IValueReader msg );
    #endregion Public Methods
  }

  /// <summary>
  /// Message part with user defined type. Type needs to implement IEventSubscriber
  /// with default constructor
  /// </summary>
  /// <typeparam name="T0"></typeparam>
  public abstract class ObjectArray<T0> : SerializableArray<T0> where T0 : IEventSubscriber, new()
  {
    #region Protected Constructors

    protected ObjectArray( IValueReader msg )
      : base( msg )
    {
    }

    protected ObjectArray( IValueReader msg, bool serializeCount )
      : base( msg, serializeCount )
    {
    }

    protected ObjectArray( T0[] items )
      : base( items )
    {
    }

    #endregion Protected Constructors

    #region Public Methods

    public override void Read( IValueReader msg, bool serializeCount = true )
    {
      int count = msg.ReadInt( serializeCount );
      // A negative count means a corrupt frame and is rejected before any element is built.
      if( count < 0 )
      {
        throw new InvalidDataException( "Invalid array element count" );
      }
      List<T0> items = new List<T0>();
      if( count > 0 )
      {
        for( int i = 0; i < count; i++ )
        {
          T0 item = new T0();
          // Elements are always read with serializeCount true, whatever was passed for this array.
          item.Read( msg, true );
          items.Add( item );
        }
      }
      // A zero count yields an empty array, never null.
      Items = items.ToArray();
    }

    public override void Write( IValueReader msg )
    {
      // The count is always written, so a reader must pass serializeCount true to stay aligned.
      msg.WriteInt( Items.Length );
      T0[] items = Items;
      for( int i = 0; i < items.Length; i++ )
      {
        T0 item = items[i];
        item.Write( msg );
      }
    }
    #endregion Public Methods
  }

  /// <summary>
  /// Message part with value type.
  /// </summary>
  /// <typeparam name="T0"></typeparam>
  public abstract class FixedSizeArray<T0> : SerializableArray<T0>
  {
    #region Public Constructors

    public FixedSizeArray( IValueReader msg )
      : base( msg )
    {
    }

    public FixedSizeArray( IValueReader msg, bool serializeCount )
      : base( msg, serializeCount )
    {
    }

    public FixedSizeArray( T0[] items )
      : base( items )
    {
    }

    #endregion Public Constructors

    #region Public Methods

    public override void Read( IValueReader msg, bool serializeCount = true )
    {
      int count = msg.ReadInt( serializeCount );
      if( count < 0 )
      {
        throw new InvalidDataException( "Invalid array element count" );
      }
      if( count > 0 )
      {
        // All elements arrive as one byte block; for example, 3 bools need 3 bytes (3 ×
        // ElementSize 1).
        byte[] bytes = msg.ReadBytes( true );
        // The cast to long keeps count * ElementSize from overflowing int; a null or mismatched
        // block is rejected.
        if( bytes == null || (long)count * ElementSize != bytes.Length )
        {
          throw new InvalidDataException( "Array data length does not match element count" );
        }
        Items = new T0[count];
        // Raw byte copy, so only primitive element types work with Buffer.BlockCopy.
        Buffer.BlockCopy( bytes, 0, Items, 0, bytes.Length );
      }
      else
      {
        // When the count is zero, no byte block is read.
        Items = new T0[0];
      }
    }

    public override void Write( IValueReader msg )
    {
      msg.WriteInt( Count );
      // As Read expects, an empty array has no byte block.
      if( Count == 0 )
      {
        return;
      }
      // Byte length is Items.Length * ElementSize; for example, 4 bytes need 4.
      byte[] bytes = new byte[Items.Length * ElementSize];
      Buffer.BlockCopy( Items, 0, bytes, 0, bytes.Length );
      msg.WriteBytes( bytes );
    }
    #endregion Public Methods

    #region Public Properties

    public abstract int ElementSize { get; }
    #endregion Public Properties
  }

  /// <summary>
  /// Message part with boolean value type.
  /// </summary>
  public class BoolArray : FixedSizeArray<bool>
  {
    #region Public Constructors

    public BoolArray( IValueReader msg )
      : base( msg )
    {
    }

    public BoolArray( IValueReader msg, bool serializeCount )
      : base( msg, serializeCount )
    {
    }

    public BoolArray( bool[] items )
      : base( items )
    {
    }

    #endregion Public Constructors

    #region Public Properties

    public override int ElementSize
    {
      get
      {
        // sizeof(bool) is 1 in C#, so each bool takes one byte in the frame.
        return sizeof( bool );
      }
    }
    #endregion Public Properties
  }

  /// <summary>
  /// Message part with byte value type.
  /// </summary>
  public class ByteArray : FixedSizeArray<byte>
  {
    #region Public Constructors

    public ByteArray( IValueReader msg )
      : base( msg )
    {
    }

    public ByteArray( IValueReader msg, bool serializeCount )
      : base( msg, serializeCount )
    {
    }

    public ByteArray( byte[] items )
      : base( items )
    {
    }

    #endregion Public Constructors

    #region Public Properties

    public override int ElementSize
    {
      get
      {
        return sizeof( byte );
      }
    }
    #endregion Public Properties
  }
}
