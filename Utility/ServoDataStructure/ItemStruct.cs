/*
 * Name/value pair whose ToString returns Name, so anything displaying it shows the name. IntValue
 * unboxes Value and throws InvalidCastException when Value holds a string.
 */
namespace Utility.ServoDataStructure
{
    public struct ItemStruct
    {
        public string Name;
        public object Value;

        public int IntValue { get { return (int)Value; } }
        /// <summary>
        /// On a default instance Value is null, so StrValue throws.
        /// </summary>
        public string StrValue { get { return Value.ToString(); } }

        public ItemStruct(string name, int val)
        {
            Name = name;
            Value = val;
        }

        public ItemStruct(string name, string val)
        {
            Name = name;
            Value = val;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
