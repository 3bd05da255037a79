// Stand-in for the .dwg host's drawing database objects that the batch-plot handler (038) names for
// its text stamps: text, layouts, text styles and transactions. No host is rebuilt here and this
// database holds no objects, so opening one in a transaction fails.
using System;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum OpenMode
    {
        ForWrite
    }

    public struct ObjectId
    {
    }

    public partial class Database
    {
        public TransactionManager TransactionManager { get; } = new TransactionManager();
        public ObjectId TextStyleTableId { get; }
        public ObjectId Textstyle { get; set; }
    }

    public class DBObject : IDisposable
    {
        public ObjectId Id { get; }

        public void Dispose()
        {
        }
    }

    public class DBText : DBObject
    {
        public string TextString { get; set; }
        public Extents3d GeometricExtents { get; }
    }

    public struct Extents3d
    {
        public Geometry.Point3d MinPoint { get; }
        public Geometry.Point3d MaxPoint { get; }
    }

    public class Layout : DBObject
    {
        public int TabOrder { get; set; }
    }

    public class TextStyleTableRecord : DBObject
    {
        public string Name { get; set; }
        public GraphicsInterface.FontDescriptor Font { get; set; }
        public string FileName { get; set; }
    }

    public class TextStyleTable : DBObject
    {
        public ObjectId Add(TextStyleTableRecord record)
        {
            return record.Id;
        }
    }

    public class TransactionManager
    {
        public Transaction StartTransaction()
        {
            return new Transaction();
        }
    }

    public class Transaction : IDisposable
    {
        public DBObject GetObject(ObjectId id, OpenMode mode)
        {
            throw new InvalidOperationException("The drawing database holds no objects (no host).");
        }

        public void AddNewlyCreatedDBObject(DBObject obj, bool add)
        {
        }

        public void Commit()
        {
        }

        public void Dispose()
        {
        }
    }
}

namespace Autodesk.AutoCAD.Geometry
{
    public partial struct Point3d
    {
        public double X { get; }
        public double Y { get; }
    }
}

namespace Autodesk.AutoCAD.GraphicsInterface
{
    public struct FontDescriptor
    {
        public FontDescriptor(string typeface, bool bold, bool italic, int characterSet, int pitchAndFamily)
        {
        }
    }
}

namespace Autodesk.AutoCAD.Runtime
{
    /// <summary> Marks the namespace, which the handler only imports. </summary>
    public enum ErrorStatus
    {
    }
}
