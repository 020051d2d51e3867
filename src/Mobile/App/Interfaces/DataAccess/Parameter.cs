/*
 * Pairs a name with a string, long, double or boolean value, stored boxed as object; the
 * navigation container passes these as Firebase event parameters.
 */
namespace GalroVex.Mobile.App.Interfaces.DataAccess
{
    public class Parameter
    {
        public string Name { get; }
        public object Value { get; }

        public Parameter(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public Parameter(string name, long value)
        {
            Name = name;
            Value = value;
        }

        public Parameter(string name, double value)
        {
            Name = name;
            Value = value;
        }

        public Parameter(string name, bool value)
        {
            Name = name;
            Value = value;
        }
    }
}
