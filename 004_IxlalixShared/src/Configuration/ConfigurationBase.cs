/*
 * Base for configuration objects that tracks unsaved edits and raises change notification. Derived
 * setters call OnPropertyChanged, which raises PropertyChanged and then sets UnsavedChanges. The
 * serialization callbacks set _isDeserializing while an object is being filled, so setter calls
 * made during loading are neither reported nor marked unsaved. UnprotectOrNull lets derived
 * classes read protected stored values.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using Microsoft.AspNetCore.DataProtection;
using Newtonsoft.Json;

namespace Ixlalix.Shared.Configuration;

public class ConfigurationBase
{
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// Excluded from both JSON serializers, so a freshly loaded object starts with false.
    /// </summary>
    [JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    public virtual bool UnsavedChanges { get; set; } = false;
    internal bool _isSerializing { get; set; } = false;
    internal bool _isDeserializing { get; set; } = false;

    [OnSerializing]
    internal void OnSerializing(StreamingContext context)
    {
        _isSerializing = true;
    }

    [OnSerialized]
    internal void OnSerialized(StreamingContext context)
    {
        _isSerializing = false;
    }

    [OnDeserializing]
    internal void OnDeserializing(StreamingContext context)
    {
        _isDeserializing = true;
    }

    [OnDeserialized]
    internal void OnDeserialized(StreamingContext context)
    {
        _isDeserializing = false;
    }


    /// <summary>
    /// A stored value that is null or cannot be decrypted (for example after the key ring changed)
    /// gives null.
    /// </summary>
    protected static string? UnprotectOrNull(IDataProtector? dataProtector, string? value)
    {
        if (value == null)
            return null;
        try
        {
            // A null protector also gives null.
            return dataProtector?.Unprotect(value);
        }
        catch (System.Security.Cryptography.CryptographicException)
        {
            return null;
        }
        catch (FormatException)
        {
            return null;
        }
    }

    protected void OnPropertyChanged([CallerMemberName] string? name = null)
    {
        // Setters run while a stored object is loaded; returning here keeps that from counting as
        // an edit.
        if (_isDeserializing)
        {
            return;
        }

        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        // Set after the event, so handlers still see the value it had before this change.
        UnsavedChanges = true;
    }
}
