/*
 * Decides whether two signers differ. It compares name, title, company, signing order and
 * authentication method, then, depending on the destination's method, the phone number or the
 * challenge questions. Challenge lists are compared by count and by their first two entries, field
 * by field.
 */
using System.Collections.Generic;
using Ralnevio.ESL.SDK;

namespace renmeRia.Connector.Extensions
{
    public static class SignerExtensions
    {
        public static bool IsDifferentThan(this Signer source, Signer destination)
        {
            if (source.FirstName != destination.FirstName || source.LastName != destination.LastName || source.Title != destination.Title ||
                source.Company != destination.Company || source.SigningOrder != destination.SigningOrder || source.AuthenticationMethod != destination.AuthenticationMethod)
            {
                return true;
            }

            // The phone number counts only under SMS. The methods are already known to match at
            // this point.
            if (destination.AuthenticationMethod == AuthenticationMethod.SMS && source.PhoneNumber != destination.PhoneNumber)
            {
                return true;
            }

            if (destination.AuthenticationMethod == AuthenticationMethod.CHALLENGE)
            {
                // The arguments are passed in swapped order. This has no effect, because the list
                // comparison treats both sides the same way.
                if (IsDifferentThan(destination.ChallengeQuestion, source.ChallengeQuestion))
                {
                    return true;
                }
            }

            return false;
        }

        public static bool IsDifferentThan(this IList<Challenge> source, IList<Challenge> destination)
        {
            // A null list on either side counts as different, even when both lists are null.
            if (source == null || destination == null || source.Count != destination.Count)
            {
                return true;
            }

            if (source.Count > 0)
            {
                var sourceChallenge = source[0];
                Challenge destinationChallenge = destination[0];
                if (IsDifferentThan(sourceChallenge, destinationChallenge))
                {
                    return true;
                }
            }

            // Entries after the second are not compared, so lists that differ only from index 2
            // onward are reported as equal.
            if (source.Count > 1)
            {
                var sourceChallenge = source[1];
                Challenge destinationChallenge = destination[1];
                if (IsDifferentThan(sourceChallenge, destinationChallenge))
                {
                    return true;
                }
            }

            return false;
        }

        public static bool IsDifferentThan(this Challenge source, Challenge destination)
        {
            // Question and answer are compared as exact, case-sensitive strings.
            if (source.Question != destination.Question || source.Answer != destination.Answer || source.MaskOption != destination.MaskOption)
            {
                return true;
            }

            return false;
        }
    }
}
