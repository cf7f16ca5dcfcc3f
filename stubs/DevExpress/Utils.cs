// Stand-in for DevExpress Utils and Data: appearances, formats, image collections, and row field access for grid and tree.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }

    public enum FormatType { None, Numeric }

    // Base of the stand-in's collections: AddRange, and the owner's hook for each added item.
    public class ItemCollection<T> : Collection<T>
    {
        private readonly Action<T> added;

        internal ItemCollection(Action<T> added = null)
        {
            this.added = added;
        }

        public void AddRange(T[] items)
        {
            foreach (T item in items)
                Add(item);
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            added?.Invoke(item);
        }
    }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
    }

    public class AppearanceObject
    {
        // Font of the tree lists' nodes when set.
        public static Font DefaultFont { get; set; }

        public FontStyle FontStyleDelta { get; set; }

        public AppearanceOptions Options { get; } = new AppearanceOptions();
    }

    public class FormatInfo
    {
        public FormatType FormatType { get; set; }

        public string FormatString { get; set; }

        internal string Format(object value)
        {
            if (value == null)
                return string.Empty;
            if (string.IsNullOrEmpty(FormatString))
                return value.ToString();
            if (FormatString.Contains("{"))
                return string.Format(FormatString, value);
            IFormattable formattable = value as IFormattable;
            return formattable != null ? formattable.ToString(FormatString, null) : value.ToString();
        }
    }

    public class ImageCollection : Component, ISupportInitialize
    {
        private readonly ImageList list = new ImageList { ColorDepth = ColorDepth.Depth32Bit };

        public ImageCollection() { }

        public ImageCollection(IContainer container)
        {
            container.Add(this);
        }

        public ImageList.ImageCollection Images { get { return list.Images; } }

        public Size ImageSize { get { return list.ImageSize; } set { list.ImageSize = value; } }

        // Accepts an ImageCollection or a plain ImageList wherever an image list is expected.
        internal static ImageList ToImageList(object images)
        {
            ImageCollection collection = images as ImageCollection;
            return collection != null ? collection.list : images as ImageList;
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }
}

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }

    // Reads and writes row values by field name. A dotted name ("Station.Name") is a path of
    // nested properties; a missing property reads as null. A row that is a string or a primitive
    // value is its own value for any field.
    internal static class DataHelper
    {
        public static IList Rows(object dataSource)
        {
            if (dataSource is IListSource)
                return ((IListSource) dataSource).GetList();
            if (dataSource is IList)
                return (IList) dataSource;
            ArrayList rows = new ArrayList();
            if (dataSource is IEnumerable && !(dataSource is string))
                foreach (object row in (IEnumerable) dataSource)
                    rows.Add(row);
            return rows;
        }

        public static object GetValue(object row, string path)
        {
            if (row == null || row is string || row is decimal || row is DateTime || row.GetType().IsPrimitive)
                return row;
            object value = row;
            foreach (string name in (path ?? string.Empty).Split('.'))
            {
                if (value == null)
                    return null;
                PropertyDescriptor property = FindProperty(value, name);
                FieldInfo field = property == null ? FindField(value.GetType(), name) : null;
                if (property == null && field == null)
                    return null;
                value = property != null ? property.GetValue(value) : field.GetValue(value);
            }
            return value;
        }

        public static void SetValue(object row, string path, object value)
        {
            int dot = (path ?? string.Empty).LastIndexOf('.');
            object owner = dot < 0 ? row : GetValue(row, path.Substring(0, dot));
            if (owner == null || string.IsNullOrEmpty(path))
                return;
            string name = path.Substring(dot + 1);
            PropertyDescriptor property = FindProperty(owner, name);
            FieldInfo field = property == null ? FindField(owner.GetType(), name) : null;
            if (property != null && !property.IsReadOnly)
                property.SetValue(owner, value);
            else if (field != null)
                field.SetValue(owner, value);
        }

        // Type of a field of the rows of a list (null when unknown).
        public static Type GetFieldType(object dataSource, string path)
        {
            IList rows = Rows(dataSource);
            Type type = ListBindingHelper.GetListItemType(dataSource);
            if ((type == null || type == typeof(object)) && rows.Count > 0 && rows[0] != null)
                type = rows[0].GetType();
            foreach (string name in (path ?? string.Empty).Split('.'))
            {
                PropertyDescriptor property = type == null ? null : TypeDescriptor.GetProperties(type).Find(name, true);
                FieldInfo field = type == null || property != null ? null : FindField(type, name);
                type = property != null ? property.PropertyType : field != null ? field.FieldType : null;
            }
            return type;
        }

        public static bool IsWritable(object dataSource, string path)
        {
            Type type = ListBindingHelper.GetListItemType(dataSource);
            if (type == null || string.IsNullOrEmpty(path) || path.Contains("."))
                return false;
            PropertyDescriptor property = TypeDescriptor.GetProperties(type).Find(path, true);
            return property != null ? !property.IsReadOnly : FindField(type, path) != null;
        }

        // Keys from different sources (an int id and its text) compare equal.
        public static bool KeysEqual(object a, object b)
        {
            return Equals(a, b) || (a != null && b != null && a.ToString() == b.ToString());
        }

        // Runs on the control's thread: list changes may arrive from a worker thread.
        public static void OnUi(Control control, Action action)
        {
            if (control.InvokeRequired)
                control.BeginInvoke(action);
            else
                action();
        }

        private static PropertyDescriptor FindProperty(object owner, string name)
        {
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(owner);
            return properties[name] ?? properties.Find(name, true);
        }

        private static FieldInfo FindField(Type type, string name)
        {
            return type.GetField(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
        }
    }
}
