/*
 * Checks one signer's required data according to its signer type and authentication method,
 * appending error codes to the shared results. A signer with no type is treated as a local signer.
 * Placeholder names are checked for presence and for holding only letters and digits.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using renmeRia.Connector.Contract;
using renmeRia.Connector.Data;
using renmeRia.Connector.Extensions;

namespace renmeRia.Connector.Core.Validator
{
    public class SignerValidator : IValidator<esl_signer>
    {
        public void Validate(esl_signer signer, IDictionary<string, string> results)
        {
            var type = signer.esl_signertype?.ToEnum<esl_signertype>() ?? esl_signertype.LocalSigner;

            // Local signers and contacts both report ERR104 for missing basic info, and a contact
            // also needs a linked contact record.
            if (type == esl_signertype.LocalSigner && signer.HasEmptyBasicInfo())
            {
                results.AppendMessage("ERR104");
            }
            if (type == esl_signertype.Contact && (signer.esl_contactId == null || signer.HasEmptyBasicInfo()))
            {
                results.AppendMessage("ERR104");
            }
            if (type == esl_signertype.Placeholder && string.IsNullOrWhiteSpace(signer.esl_placeholder))
            {
                results.AppendMessage("ERR115");
            }
            // For QA authentication, question 1 is checked first. ERR131 is reported only when
            // question 1 is complete.
            if (signer.esl_authenticationmethod?.Value == (int) esl_authenticationmethod.QA)
            {
                if (signer.HasIncompleteQuestion1())
                    results.AppendMessage("ERR129");
                else if (signer.HasIncompleteQuestion2())
                    results.AppendMessage("ERR131");                
                else if (signer.HasIncompleteQuestion1() || signer.HasIncompleteQuestion2())
                    results.AppendMessage("ERR149");                
            }
            // SMS authentication needs a phone number that is not empty or whitespace.
            if (signer.esl_authenticationmethod?.ToEnum<esl_authenticationmethod>() ==
                esl_authenticationmethod.SMS &&
                string.IsNullOrWhiteSpace(signer.esl_smsphone))
                results.AppendMessage("ERR126");
            // The pattern allows only ASCII letters and digits. For example, 'Signer1' passes,
            // while 'Signer 1' or 'Signér' raise ERR116. Blank placeholders are left to the ERR115
            // check.
            if (type == esl_signertype.Placeholder && !string.IsNullOrWhiteSpace(signer.esl_placeholder) && !new Regex("^[a-zA-Z0-9]*$").IsMatch(signer.esl_placeholder))
            {
                results.AppendMessage("ERR116");
            }
        }
    }
}
