using System;
using System.IO;

namespace Tellatro.ImportyKsiegowe.AMS
{
    public static class AMSParser
    {
        public static AMSObject Parse(StreamReader streamReader)
        {
            var result = AMSObject.CreateRoot();

            var current = result;
            int lineNumber = 0;

            // Captures current and lineNumber by reference, so an error reports the object and
            // line as they are at the moment of the throw.
            var getException = new Func<string, Exception>(msg =>
            {
                return GetException(current, lineNumber, msg);
            });

            string line;
            while ((line = streamReader.ReadLine()) != null)
            {
                lineNumber++;
                line = line.Trim();

                if (line == string.Empty)
                    continue;

                // True only when the first '{' is the last character. A line with an earlier '{'
                // falls through to the property branch.
                if (line.IndexOf("{", StringComparison.Ordinal) == line.Length - 1)
                {
                    // Opening of new sub AMSObject.

                    var objName = line.Substring(0, line.Length - 1).Trim();
                    if (string.IsNullOrEmpty(objName))
                        throw getException("Pusta nazwa podobiektu.");

                    var newObj = new AMSObject(objName, current, lineNumber);
                    current.Objects.Add(newObj);
                    current = newObj;
                }
                else if (line == "}")
                {
                    // End of AMSObject.

                    if (current.IsRoot)
                        throw getException("Napotkano marker końca obiektu w obiekcie najwyższego poziomu (ROOT).");

                    current = current.Parent;
                }
                else
                {
                    // AMSObject property.

                    var equalCharIndex = line.IndexOf('=');
                    if (equalCharIndex == -1)
                        throw getException($"Nierozpoznana składnia wiersza: '{line}'");

                    // The split is at the first '=', so a value may itself contain '='. A repeated
                    // name within one object overwrites the earlier value.
                    var propertyName = line.Substring(0, equalCharIndex).Trim().ToLower();
                    var propertyValue = line.Substring(equalCharIndex + 1).Trim();

                    if (propertyName == string.Empty)
                        throw getException($"Napotkano pustą nazwę właściwości obiektu: '{line}'");

                    current.Properties[propertyName] = propertyValue;
                }
            }

            // An object still open at end of input means a closing '}' is missing.
            if (!current.IsRoot)
                throw getException("Nieoczekiwany koniec pliku.");

            return result;
        }

        private static Exception GetException(AMSObject amsObject, int lineNumber, string message)
        {
            return new Exception($"AMS Parsing Error; Line: {lineNumber}; Object: {amsObject.Name}; {message}");
        }
    }
}
