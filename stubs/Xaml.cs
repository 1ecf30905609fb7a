// Stand-in for the Windows Phone runtime's view loader: reads a view built into an assembly,
// creates its elements, sets their text attributes and joins their events to the component's
// methods of those names.
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace System.Windows
{
    internal static class Xaml
    {
        internal static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        // The view of this name in the assembly, or null where there is none.
        internal static XElement Read(Assembly assembly, string name)
        {
            using var stream = assembly.GetManifestResourceStream(name);
            return stream == null ? null : XElement.Load(stream);
        }

        // The view's root element is the component itself.
        internal static void Build(object component, XElement node) => Build(component, component, node);

        static void Build(object component, object element, XElement node)
        {
            foreach (var a in node.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                if (a.Name == X + "Name") ((FrameworkElement)element).Name = a.Value;
                else if (a.Name.Namespace != XNamespace.None) continue;
                else if (element.GetType().GetEvent(a.Name.LocalName) is EventInfo e)
                    e.AddEventHandler(element, Delegate.CreateDelegate(e.EventHandlerType, component, a.Value));
                else element.GetType().GetProperty(a.Name.LocalName).SetValue(element, a.Value);
            }
            foreach (var child in node.Elements())
            {
                // A property element, such as Application.ApplicationLifetimeObjects, holds objects.
                if (child.Name.LocalName.Contains('.')) { Build(component, element, child); continue; }
                var created = Activator.CreateInstance(TypeOf(child.Name));
                Build(component, created, child);
                if (element is FrameworkElement parent && created is FrameworkElement f) parent.Add(f);
            }
        }

        static Type TypeOf(XName name)
        {
            var clr = name.NamespaceName.Split("clr-namespace:").Last().Split(";assembly=");
            if (clr.Length == 2) return Type.GetType(clr[0] + "." + name.LocalName + ", " + clr[1], true);
            var own = typeof(Xaml).Assembly;
            return own.GetType("System.Windows.Controls." + name.LocalName) ?? own.GetType("System.Windows." + name.LocalName, true);
        }
    }
}
