// Small working replacement of SimpleJSON: parses JSON text into nodes that the config tables and
// DataCache read by key, as children and by cast. A missing key gives a node that is nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
    public class JSONNode
    {
        // A double, string, bool, List<JSONNode> or Dictionary<string, JSONNode>; null for a JSON
        // null or a missing key.
        readonly object value;

        internal JSONNode(object value) { this.value = value; }

        public JSONNode this[string key] => value is Dictionary<string, JSONNode> members && members.TryGetValue(key, out JSONNode node) ? node : new JSONNode(null);

        public bool IsNumber => value is double;
        public bool IsString => value is string;
        public bool IsBoolean => value is bool;
        public bool IsArray => value is List<JSONNode>;
        public bool IsObject => value is Dictionary<string, JSONNode>;

        public IEnumerable<JSONNode> Children => value is List<JSONNode> items ? items : value is Dictionary<string, JSONNode> members ? members.Values : Array.Empty<JSONNode>();
        public int Count => value is List<JSONNode> items ? items.Count : value is Dictionary<string, JSONNode> members ? members.Count : 0;

        /// <summary>
        /// A string holding a number gives 0 here, where SimpleJSON parses the string's text.
        /// </summary>
        public int AsInt => value is double number ? (int)number : 0;

        public static explicit operator int(JSONNode node) => node.AsInt;
        /// <summary>
        /// Any node but a string gives null here, where SimpleJSON gives the node's value as text,
        /// a number's digits included.
        /// </summary>
        public static explicit operator string(JSONNode node) => node.value as string;
        /// <summary>
        /// Only a JSON true gives true here; SimpleJSON also reads string nodes, so the text "true"
        /// gives true there.
        /// </summary>
        public static explicit operator bool(JSONNode node) => node.value is bool flag && flag;
    }

    public static class JSON
    {
        /// <summary>Throws FormatException on text that is not one JSON value.</summary>
        public static JSONNode Parse(string aJSON) => new Parser(aJSON).Document();

        sealed class Parser
        {
            readonly string text;
            int i;

            internal Parser(string text) { this.text = text; }

            internal JSONNode Document()
            {
                JSONNode node = Value();
                Skip();
                if (i < text.Length) throw Error();
                return node;
            }

            JSONNode Value()
            {
                Skip();
                if (Next('{'))
                {
                    var members = new Dictionary<string, JSONNode>();
                    if (Next('}')) return new JSONNode(members);
                    do
                    {
                        Skip();
                        string key = Text();
                        Expect(':');
                        members[key] = Value();
                    } while (Next(','));
                    Expect('}');
                    return new JSONNode(members);
                }
                if (Next('['))
                {
                    var items = new List<JSONNode>();
                    if (Next(']')) return new JSONNode(items);
                    do items.Add(Value()); while (Next(','));
                    Expect(']');
                    return new JSONNode(items);
                }
                if (i < text.Length && text[i] == '"') return new JSONNode(Text());
                if (Word("true")) return new JSONNode(true);
                if (Word("false")) return new JSONNode(false);
                if (Word("null")) return new JSONNode(null);
                int start = i;
                while (i < text.Length && "+-.eE0123456789".IndexOf(text[i]) >= 0) i++;
                if (i > start && double.TryParse(text.AsSpan(start, i - start), NumberStyles.Float, CultureInfo.InvariantCulture, out double number)) return new JSONNode(number);
                throw Error();
            }

            string Text()
            {
                if (i >= text.Length || text[i] != '"') throw Error();
                StringBuilder result = new StringBuilder();
                for (i++; i < text.Length; i++)
                {
                    char c = text[i];
                    if (c == '"')
                    {
                        i++;
                        return result.ToString();
                    }
                    if (c == '\\' && ++i < text.Length)
                    {
                        c = text[i];
                        if (c == 'u' && i + 4 < text.Length)
                        {
                            result.Append((char)int.Parse(text.AsSpan(i + 1, 4), NumberStyles.HexNumber));
                            i += 4;
                            continue;
                        }
                        c = c switch { 'n' => '\n', 't' => '\t', 'r' => '\r', 'b' => '\b', 'f' => '\f', _ => c };
                    }
                    result.Append(c);
                }
                throw Error();
            }

            bool Next(char c)
            {
                Skip();
                if (i >= text.Length || text[i] != c) return false;
                i++;
                return true;
            }

            void Expect(char c)
            {
                if (!Next(c)) throw Error();
            }

            bool Word(string word)
            {
                if (string.CompareOrdinal(text, i, word, 0, word.Length) != 0) return false;
                i += word.Length;
                return true;
            }

            void Skip()
            {
                while (i < text.Length && char.IsWhiteSpace(text[i])) i++;
            }

            Exception Error() => new FormatException("Not JSON at character " + i);
        }
    }
}
