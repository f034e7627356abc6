/*
 * Builds the user message for an import result: committed with no exceptions gives Information,
 * committed with exceptions gives Warning, and not committed gives Error. GetMessageBoxInformation
 * parses the Type string case-insensitively into MessageBoxInformationType, so these three strings
 * must be names of that enum, or Enum.Parse throws.
 */
using System;
using System.Linq;
using Tellatro.ImportyKsiegowe.Interfaces;
using Soneta.Business.UI;

namespace Tellatro.ImportyKsiegowe
{
    public class ImportMessage
    {
        /// <summary>
        /// Instances exist only through GetMessage, which always sets both Text and Type.
        /// </summary>
        private ImportMessage() {}

        public string Caption { get { return "Importy księgowe"; } }
        public string Text { get; private set; }
        public string Type { get; private set; }

        public static MessageBoxInformation GetMessageBoxInformation(IImportResult result)
        {
            var message = GetMessage(result);
            var type = (MessageBoxInformationType) Enum.Parse(typeof (MessageBoxInformationType), message.Type, true);
            return new MessageBoxInformation(message.Caption)
                       {
                           Text = message.Text, 
                           Type = type
                       };
        }

        /// <summary>
        /// A null result throws ArgumentNullException. IsCommited is checked first, so the
        /// exceptions only decide between Warning and Information.
        /// </summary>
        public static ImportMessage GetMessage(IImportResult result)
        {
            if (result == null)
            {
                throw new ArgumentNullException("result");
            }

            var message = new ImportMessage();
            if (result.IsCommited)
            {
                if (result.Exceptions.Any())
                {
                    message.Text = "Dane z tellatroTXT zostały wczytane.\nPodczas importu pojawiły się błędy.\nSzczegóły w logu.";
                    message.Type = "Warning";
                }
                else
                {
                    message.Text = "Dane z tellatroTXT zostały poprawnie wczytane.";
                    message.Type = "Information";
                }
            }
            else
            {
                message.Text = "Dane z tellatroTXT nie zostały zostały wczytane.\nPodczas importu pojawiły się błędy.\nSzczegóły w logu.";
                message.Type = "Error";
            }
            return message;
        }
    }
}
