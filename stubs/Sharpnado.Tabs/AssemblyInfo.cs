// Stand-in for the Sharpnado.Tabs library: maps the Sharpnado XAML namespace to Sharpnado.Tabs.
using Microsoft.Maui.Controls;

[assembly: XmlnsDefinition("http://sharpnado.com", "Sharpnado.Tabs")]
