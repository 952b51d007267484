using System;
using Newtonsoft.Json.Utilities;

namespace Newtonsoft.Json.Bson
{
  /// <summary>
  /// Represents a Json.NET BSON ObjectId.
  /// </summary>
  public class BsonObjectId
  {
	  /// <summary>
	  /// Initializes a new instance of the <see cref="BsonObjectId"/> class.
	  /// </summary>
	  /// <param name="value">The value.</param>
	  public BsonObjectId(byte[] value)
    {
      // Null is rejected before Length is read.
      ValidationUtils.ArgumentNotNull(value, "value");

      if (value.Length != 12)
        throw new Exception("An ObjectId must be 12 bytes");

      // Stored by reference, not copied, so later changes to the caller's array show through
      // Value.
      Value = value;
    }

    /// <summary>
    /// Gets the value of the ObjectId.
    /// </summary>
    /// <value>The value.</value>
    public byte[] Value { get; private set; }
  }
}
