// Plain stand-in for Silverlight's XAML parser: builds the tree of an embedded XAML file onto the
// root object that Application.LoadComponent is given.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Data;
using System.Xml.Linq;

namespace System.Windows
{
    /// <summary>Turns elements into objects (by xmlns), attributes into properties, events,
    /// attached properties and names, and child elements into property values or content.</summary>
    internal sealed class XamlLoader
    {
        private const string Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        private const string TelerikSchema = "http://schemas.telerik.com/2008/xaml/presentation";
        private static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        private readonly object root;
        private readonly Assembly[] assemblies;
        private readonly Dictionary<string, object> names = new Dictionary<string, object>();
        private readonly List<Action> bindings = new List<Action>();

        private XamlLoader(object root, Assembly assembly)
        {
            this.root = root;
            this.assemblies = assembly.GetReferencedAssemblies().Select(Assembly.Load).Prepend(assembly).ToArray();
        }

        /// <summary>Loads "/Assembly;component/File.xaml", embedded under the name File.xaml.</summary>
        internal static void Load(object root, string resource)
        {
            string[] parts = resource.TrimStart('/').Split(";component/");
            Assembly assembly = Assembly.Load(parts[0]);
            XElement element;
            using (Stream stream = assembly.GetManifestResourceStream(parts[1]))
            {
                element = XElement.Load(stream);
            }
            var loader = new XamlLoader(root, assembly);
            loader.Apply(root, element);
            if (root is FrameworkElement)
            {
                ((FrameworkElement)root).NameScope = loader.names;
            }
            // Bindings to named elements are joined once every name is known.
            loader.bindings.ForEach(join => join());
        }

        private void Apply(object target, XElement element)
        {
            foreach (XAttribute attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name != X + "Class"))
            {
                string name = attribute.Name.LocalName;
                EventInfo handled = target.GetType().GetEvent(name);
                if (attribute.Name == X + "Name")
                {
                    this.names[attribute.Value] = target;
                    ((FrameworkElement)target).Name = attribute.Value;
                }
                else if (name.Contains('.'))
                {
                    // An attached property such as Grid.Row, set through its owner's SetRow.
                    string[] parts = name.Split('.');
                    MethodInfo setter = this.Resolve(element.GetDefaultNamespace() + parts[0]).GetMethod("Set" + parts[1]);
                    setter.Invoke(null, new[] { target, ConvertText(attribute.Value, setter.GetParameters()[1].ParameterType) });
                }
                else if (handled != null)
                {
                    handled.AddEventHandler(target, Delegate.CreateDelegate(handled.EventHandlerType, this.root, attribute.Value));
                }
                else
                {
                    this.SetProperty(target, target.GetType().GetProperty(name), attribute.Value);
                }
            }
            foreach (XElement child in element.Elements())
            {
                string[] parts = child.Name.LocalName.Split('.');
                if (parts.Length == 2)
                {
                    foreach (XElement value in child.Elements())
                    {
                        Add(target, target.GetType().GetProperty(parts[1]), this.Create(value));
                    }
                }
                else
                {
                    // The content property here is the first of Children, Content or Child that
                    // the target's type declares, whereas Silverlight's parser picks it from the
                    // type's ContentPropertyAttribute.
                    PropertyInfo content = new[] { "Children", "Content", "Child" }.Select(target.GetType().GetProperty).First(p => p != null);
                    Add(target, content, this.Create(child));
                }
            }
        }

        private object Create(XElement element)
        {
            object created = Activator.CreateInstance(this.Resolve(element.Name));
            this.Apply(created, element);
            return created;
        }

        private Type Resolve(XName name)
        {
            string xmlns = name.NamespaceName;
            string[] namespaces = xmlns == Presentation ? new[] { "System.Windows", "System.Windows.Controls", "System.Windows.Controls.Primitives" }
                : xmlns == TelerikSchema ? new[] { "Telerik.Windows.Controls" }
                : new[] { xmlns.Split(';')[0].Substring("clr-namespace:".Length) };
            return this.assemblies.SelectMany(a => namespaces.Select(n => a.GetType(n + "." + name.LocalName))).First(t => t != null);
        }

        /// <summary>Sets a value, or adds it where the property is a collection that can't be set.</summary>
        private static void Add(object target, PropertyInfo property, object value)
        {
            if (value is FrameworkElement)
            {
                ((FrameworkElement)value).Parent = target as DependencyObject;
            }
            if (property.CanWrite)
            {
                property.SetValue(target, value);
            }
            else
            {
                ((IList)property.GetValue(target)).Add(value);
            }
        }

        /// <summary>Sets text converted to the property's type, or a {Binding Path, ElementName=...}:
        /// the Binding itself where the property takes one, else the named element's member, kept
        /// current through that element's PropertyChanged.</summary>
        private void SetProperty(object target, PropertyInfo property, string text)
        {
            if (!text.StartsWith("{Binding"))
            {
                property.SetValue(target, ConvertText(text, property.PropertyType));
                return;
            }
            var binding = new Binding();
            foreach (string[] pair in text.Trim('{', '}').Substring("Binding".Length).Split(',').Select(p => p.Split('=')))
            {
                if (pair.Length == 1)
                {
                    binding.Path = pair[0].Trim();
                }
                else
                {
                    typeof(Binding).GetProperty(pair[0].Trim()).SetValue(binding, pair[1].Trim());
                }
            }
            if (property.PropertyType == typeof(Binding))
            {
                property.SetValue(target, binding);
                return;
            }
            this.bindings.Add(() =>
            {
                object source = this.names[binding.ElementName];
                PropertyInfo member = source.GetType().GetProperty(binding.Path);
                Action update = () => property.SetValue(target, member.GetValue(source));
                update();
                var notifying = source as INotifyPropertyChanged;
                if (notifying != null)
                {
                    notifying.PropertyChanged += (sender, e) =>
                    {
                        if (e.PropertyName == binding.Path)
                        {
                            update();
                        }
                    };
                }
            });
        }

        private static object ConvertText(string text, Type type)
        {
            // Text is converted only through Convert.ChangeType, so an enum or nullable target
            // throws InvalidCastException here, whereas Silverlight's parser turns an enum
            // member's name into its value.
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
