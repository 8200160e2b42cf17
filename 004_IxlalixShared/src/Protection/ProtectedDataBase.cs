/*
 * Base for models whose string properties are encrypted only while a serializer writes them and
 * decrypted only while it reads them. Serialization callbacks toggle per-instance flags, so
 * Protect and Unprotect return the value unchanged during normal code access.
 */
using System.Runtime.Serialization;
using Microsoft.AspNetCore.DataProtection;
using Newtonsoft.Json;
using Ixlalix.Shared.Persistence;

namespace Ixlalix.Shared.Protection;

public abstract class ProtectedDataBase
{
    [OnSerializing]
    protected void OnSerializing(StreamingContext context)
    {
        _isSerializing = true;
    }
    
    [OnSerialized]
    protected void OnSerialized(StreamingContext context)
    {
        _isSerializing = false;
    }

    [OnDeserializing]
    protected void OnDeserializing(StreamingContext context)
    {
        _isDeserializing = true;
    }

    [OnDeserialized]
    protected void OnDeserialized(StreamingContext context)
    {
        _isDeserializing = false;
    }
    
    private bool _isSerializing;
    private bool _isDeserializing;
    
    /// <summary>
    /// Outside a serialize pass, the plaintext is returned as it is.
    /// </summary>
    protected string Protect(string value)
    {
        return _isSerializing ? DataProtection.Protect(value) : value;
    }

    protected string Unprotect(string value)
    {
        return _isDeserializing ? DataProtection.Unprotect(value) : value;
    }
}
