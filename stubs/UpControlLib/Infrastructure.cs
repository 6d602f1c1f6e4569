// Stand-in for the maker's library UpControlLib, which cannot be had: globals, serialization and small helpers.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace UpControlLib
{
    /// <summary>What the host program provides; the single program sets these itself.</summary>
    public static class UpStuff
    {
        public static Func<Msg> GetGlobalMessageHandler;
        public static Func<IImageProvider> GetGlobalImageProvider;
        public static Func<ISciIdleProvider> GetGlobalIdleProvider;
        public static Func<string> GetGlobalTempDirectory;
        public static Func<Form> GetGlobalMainUI;
    }

    public static class UpSerial
    {
        // A serializer built with overrides is a new generated assembly each time, so keep one per overrides object.
        private static readonly ConditionalWeakTable<XmlAttributeOverrides, Dictionary<Type, XmlSerializer>> _serializers =
            new ConditionalWeakTable<XmlAttributeOverrides, Dictionary<Type, XmlSerializer>>();

        public static XmlElement ToXmlTag(object obj, Type type)
        {
            return ToXmlTag(obj, type, null);
        }

        public static XmlElement ToXmlTag(object obj, Type type, XmlAttributeOverrides overrides)
        {
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            ns.Add("", "");
            StringWriter text = new StringWriter();
            using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                GetSerializer(type, overrides).Serialize(writer, obj, ns);
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(text.ToString());
            return doc.DocumentElement;
        }

        public static object FromXmlTag(XmlElement element, Type type)
        {
            return new XmlSerializer(type).Deserialize(new XmlNodeReader(element));
        }

        public static Stream ToBinaryStream(object obj)
        {
            MemoryStream stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, obj);
            stream.Position = 0;
            return stream;
        }

        public static object FromBinaryStream(Stream stream)
        {
            stream.Seek(0, SeekOrigin.Begin);
            return new BinaryFormatter().Deserialize(stream);
        }

        private static XmlSerializer GetSerializer(Type type, XmlAttributeOverrides overrides)
        {
            if (overrides == null)
            {
                return new XmlSerializer(type);
            }
            Dictionary<Type, XmlSerializer> byType = _serializers.GetOrCreateValue(overrides);
            lock (byType)
            {
                XmlSerializer serializer;
                if (!byType.TryGetValue(type, out serializer))
                {
                    serializer = new XmlSerializer(type, overrides);
                    byType[type] = serializer;
                }
                return serializer;
            }
        }
    }

    public static class UpCursor
    {
        /// <summary>Shows the wait cursor until the returned object is disposed.</summary>
        public static IDisposable WaitCursor
        {
            get { return new WaitCursorScope(); }
        }

        private sealed class WaitCursorScope : IDisposable
        {
            private readonly Cursor _cursor = Cursor.Current;
            private readonly bool _useWaitCursor = Application.UseWaitCursor;
            private bool _disposed;

            public WaitCursorScope()
            {
                Application.UseWaitCursor = true;
                Cursor.Current = Cursors.WaitCursor;
            }

            public void Dispose()
            {
                if (!_disposed)
                {
                    _disposed = true;
                    Application.UseWaitCursor = _useWaitCursor;
                    Cursor.Current = _cursor;
                }
            }
        }
    }

    public static class Singleton<T> where T : new()
    {
        public static T Instance { get; } = new T();
    }

    public static class FileHandling
    {
        /// <summary>True if the file is absent, or present, not read-only and not held open against writers.</summary>
        public static bool CanWriteFile(string path)
        {
            if (!File.Exists(path))
            {
                return true;
            }
            if ((File.GetAttributes(path) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                return false;
            }
            try
            {
                using (File.Open(path, FileMode.Open, FileAccess.Write, FileShare.ReadWrite))
                {
                    return true;
                }
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }
    }

    public static class UPColors
    {
        public static readonly Color BackReadOnly = Color.FromArgb(235, 235, 235);
        public static readonly Color BackNormal = SystemColors.Window;
        public static readonly Color Specialize = Color.LightYellow;
        public static readonly Color Ref = Color.Blue;
    }

    /// <summary>The position of a property in property lists.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class UpPropertyOrderAttribute : Attribute
    {
        public UpPropertyOrderAttribute(int order)
        {
            Order = order;
        }

        public int Order { get; }
    }

    public class UPxImageProvider : Component, IImageProvider
    {
        public UPxImageProvider(IContainer container)
        {
            container?.Add(this);
        }
    }

    /// <summary>Raises Idle on the UI thread at a fixed rate, so that changes made by worker threads get shown.</summary>
    public class SciIdleProvider : Component, ISciIdleProvider
    {
        private readonly Timer _timer = new Timer { Interval = 200 };

        public event EventHandler Idle;

        public SciIdleProvider(IContainer container)
        {
            container?.Add(this);
            _timer.Tick += (sender, e) => Idle?.Invoke(this, EventArgs.Empty);
            _timer.Start();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _timer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
