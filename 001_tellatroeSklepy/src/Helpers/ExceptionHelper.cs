/*
 * Turns an exception into a user message: if its text contains any of five login-failure markers,
 * a translated login-error text is returned; otherwise the original message is returned.
 */
using Soneta.Tools;
using System;

namespace tellatro.e_Sklepy.Helpers
{
    public static class ExceptionHelper
    {
        public static string ModifyExceptionWhenWrongCredentials(this Exception ex)
        {

            if (ex.Message.Contains("sign-in was incorrect") || ex.Message.Contains("<![CDATA[18]]>") || ex.Message.Contains("auth_failure") || ex.Message.Contains(":{\"status\":401}") || ex.Message.Contains("woocommerce_rest_authentication_error"))
                return CoreTools.Translate("Błąd logowania do e-sklepu. Sprawdź parametry komunikacji w konfiguracji.");
            else
                return ex.Message;
        }
    }
}
