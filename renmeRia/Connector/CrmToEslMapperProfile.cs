/*
 * Defines AutoMapper conversions that turn package and template records, with their documents and
 * signers, into the signing SDK's objects, and turn SDK documents and signers back into records.
 * The package and template maps build a DocumentPackage, then fill Attributes and Settings by
 * mapping the same record again through the attribute and settings maps, and fill Signers and
 * Documents through the per-item maps further down. Documents and signers are produced by the
 * private CreateDocument, GetDocumentType and ConvertSigner helpers, which call the SDK builders.
 * The reverse maps copy SDK values into record fields and leave the record's key and entity
 * members untouched.
 */
namespace renmeRia.Connector
{
    using AutoMapper;

    using renmeRia.Connector.Extensions;

    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// Every map is registered in the constructor; the class holds no fields of its own, so all
    /// behaviour lives in the configuration AutoMapper reads when the profile is added.
    /// </summary>
    public class CrmToEslMapperProfile : Profile
    {
        /// <summary>
        /// The order of the maps here does not matter: when the package maps resolve Attributes,
        /// Settings, Documents or Signers, AutoMapper finds the attribute, settings, document and
        /// signer maps by their type pair.
        /// </summary>
        public CrmToEslMapperProfile()
        {
            // With this on, a source member that resolves to null leaves null in the destination
            // instead of a default object being created.
            this.AllowNullDestinationValues = true;
            // Null source collections likewise map to null rather than to empty collections; the
            // package map below gives Signers an explicit empty-list substitute for the null case.
            this.AllowNullCollections = true;
            // Every destination member whose name begins with "Status" is skipped in all maps of
            // this profile, so no map here writes a status.
            this.AddGlobalIgnore("Status");

            #region Packages
            // The constructor supplies a package id only when the web package id is non-blank,
            // otherwise null; autocomplete defaults to false, and the signer, placeholder and
            // document lists start empty. Name is ignored as a member because the constructor
            // already receives esl_name. Attributes and Settings map the whole record through the
            // esl_package attribute and settings maps below. Language is written only when a
            // language record is linked, e.g. value "fr-ca" gives CultureInfo("fr-ca"). SenderInfo
            // is resolved from Owner only when Owner is set, checked before resolution, and
            // Visibility is fixed to ACCOUNT.
            this.CreateMap<Data.esl_package, Ralnevio.ESL.SDK.DocumentPackage>()
                .ConstructUsing(s => new Ralnevio.ESL.SDK.DocumentPackage(
                        string.IsNullOrWhiteSpace(s.esl_webpackageid) ? null : new Ralnevio.ESL.SDK.PackageId(s.esl_webpackageid),
                        s.esl_name,
                        s.esl_autocomplete ?? false,
                        new List<Ralnevio.ESL.SDK.Signer>(),
                        new List<Ralnevio.ESL.SDK.Signer>(),
                        new List<Ralnevio.ESL.SDK.Document>()))
                .ForMember(d => d.Name, opt => opt.Ignore())
                .ForMember(d => d.Description, opt => opt.MapFrom(s => s.esl_description))
                .ForMember(d => d.Language, opt => opt.NullSubstitute(new CultureInfo("en-us")))
                .ForMember(d => d.Language, opt => opt.Condition(s => s.esl_language_package != null))
                .ForMember(d => d.Language, opt => opt.MapFrom(s => new CultureInfo(s.esl_language_package.esl_value)))
                .ForMember(d => d.SenderInfo, opt => opt.PreCondition(s => s.Owner != null))
                .ForMember(d => d.SenderInfo, opt => opt.MapFrom(s => s.Owner))
                .ForMember(d => d.ExpiryDate, opt => opt.MapFrom(s => s.esl_expirationdate))
                .ForMember(d => d.EmailMessage, opt => opt.MapFrom(s => s.esl_emailmessage))
                .ForMember(d => d.Attributes, opt => opt.MapFrom(s => s))
                .ForMember(d => d.Settings, opt => opt.MapFrom(s => s))
                .ForMember(d => d.Visibility, opt => opt.MapFrom(s => Ralnevio.ESL.SDK.Visibility.ACCOUNT))
                .ForMember(d => d.Signers, opt => opt.NullSubstitute(new List<Data.esl_signer>()))
                .ForMember(d => d.Documents, opt => opt.MapFrom(s => s.Documents))
                .ForMember(d => d.UpdatedDate, opt => opt.Ignore())
                .ForMember(d => d.Messages, opt => opt.Ignore())
                .ForMember(d => d.Notarized, opt => opt.Ignore())
                .ForMember(d => d.Trashed, opt => opt.Ignore())
                .ForMember(d => d.Id, opt => opt.Ignore())
                ;
            #endregion

            #region Templates

            // Same shape as the package map but keyed by the web template id. ExpiryDate,
            // Visibility and Placeholders are left alone, Autocomplete is ignored as a member
            // since the constructor sets it, and SenderInfo is gated on OwnerId. Signers keeps
            // only records whose signer type is not Placeholder, so a template with two invited
            // signers and one placeholder yields a Signers list of two.
            this.CreateMap<Data.esl_template, Ralnevio.ESL.SDK.DocumentPackage>()
                .ConstructUsing(s => new Ralnevio.ESL.SDK.DocumentPackage(
                    string.IsNullOrWhiteSpace(s.esl_webtemplateid) ? null : new Ralnevio.ESL.SDK.PackageId(s.esl_webtemplateid),
                    s.esl_name,
                    s.esl_autocomplete.GetValueOrDefault(),
                    new List<Ralnevio.ESL.SDK.Signer>(),
                    new List<Ralnevio.ESL.SDK.Signer>(),
                    new List<Ralnevio.ESL.SDK.Document>()))
                .ForMember(d => d.Name, opt => opt.Ignore())
                .ForMember(d => d.Description, opt => opt.MapFrom(s => s.esl_description))
                .ForMember(d => d.Language, opt => opt.NullSubstitute(new CultureInfo("en-us")))
                .ForMember(d => d.Language, opt => opt.Condition(s => s.esl_language_template != null))
                .ForMember(d => d.Language, opt => opt.MapFrom(s => new CultureInfo(s.esl_language_template.esl_value)))
                .ForMember(d => d.SenderInfo, opt => opt.PreCondition(s => s.OwnerId != null))
                .ForMember(d => d.SenderInfo, opt => opt.MapFrom(s => s.Owner))
                .ForMember(d => d.ExpiryDate, opt => opt.Ignore())
                .ForMember(d => d.EmailMessage, opt => opt.MapFrom(s => s.esl_emailmessage))
                .ForMember(d => d.Autocomplete, opt => opt.Ignore())
                .ForMember(d => d.Attributes, opt => opt.MapFrom(s => s))
                .ForMember(d => d.Settings, opt => opt.MapFrom(s => s))
                .ForMember(d => d.Signers, opt => opt.MapFrom(s => s.Signers.Where(si => si.esl_signertype.Value != DataExtension.ToInt(Data.esl_signertype.Placeholder))))
                .ForMember(d => d.Placeholders, opt => opt.Ignore())
                .ForMember(d => d.Documents, opt => opt.MapFrom(s => s.Documents))
                .ForMember(d => d.UpdatedDate, opt => opt.Ignore())
                .ForMember(d => d.Messages, opt => opt.Ignore())
                .ForMember(d => d.Notarized, opt => opt.Ignore())
                .ForMember(d => d.Trashed, opt => opt.Ignore())
                .ForMember(d => d.Visibility, opt => opt.Ignore())
                .ForMember(d => d.Id, opt => opt.Ignore())
                ;
            #endregion
            #region Package Attributes

            // The attributes object is built entirely in ConstructUsing, with Contents ignored so
            // member mapping does not overwrite what was appended. ClientPackageId carries the
            // record id and origin the record's Origin, and TemplateId is added only for packages
            // based on a template, read from the linked template's web template id.
            this.CreateMap<Data.esl_package, Ralnevio.ESL.SDK.DocumentPackageAttributes>()
                .ConstructUsing((Data.esl_package d, ResolutionContext ctx) =>
                {
                    var attributes = new Ralnevio.ESL.SDK.DocumentPackageAttributes();
                    attributes.Append("ClientPackageId", d.Id);
                    attributes.Append("sdk", ".NET v11.0.0.0");
                    attributes.Append("origin", d.Origin);
                    if (d.IsBasedOnTemplate)
                        attributes.Append("TemplateId", d.esl_template_package.esl_webtemplateid);
                    return attributes;
                })
                .ForMember(dest => dest.Contents, opt => opt.Ignore())
                ;

            // Template attributes carry the same sdk, ClientPackageId and origin entries, plus
            // IsTemplate set to true in place of a TemplateId entry.
            this.CreateMap<Data.esl_template, Ralnevio.ESL.SDK.DocumentPackageAttributes>()
                .ConstructUsing((Data.esl_template d, ResolutionContext ctx) =>
                {
                    var attributes = new Ralnevio.ESL.SDK.DocumentPackageAttributes();
                    attributes.Append("sdk", ".NET v11.0.0.0");
                    attributes.Append("ClientPackageId", d.Id);
                    attributes.Append("origin", d.Origin);
                    attributes.Append("IsTemplate", true);
                    return attributes;
                })
                .ForMember(dest => dest.Contents, opt => opt.Ignore())
                ;
            #endregion

            #region Package settings

            // Opt-out is always enabled and the ceremony session bar hidden; in-person signing
            // follows the record flag, with a null flag giving false.
            this.CreateMap<Data.esl_package, Ralnevio.ESL.SDK.DocumentPackageSettings>()
                .ConstructUsing(s => new Ralnevio.ESL.SDK.DocumentPackageSettings
                {
                    EnableOptOut = true,
                    EnableInPerson = s.esl_inpersonsigning.GetValueOrDefault(),
                    CeremonyLayoutSettings = new Ralnevio.ESL.SDK.CeremonyLayoutSettings()
                    {
                        SessionBar = false
                    }
                })
                ;

            // Identical settings for templates, read from the template's own in-person flag.
            this.CreateMap<Data.esl_template, Ralnevio.ESL.SDK.DocumentPackageSettings>()
                .ConstructUsing(s => new Ralnevio.ESL.SDK.DocumentPackageSettings
                {
                    EnableOptOut = true,
                    EnableInPerson = s.esl_inpersonsigning.GetValueOrDefault(),
                    CeremonyLayoutSettings = new Ralnevio.ESL.SDK.CeremonyLayoutSettings()
                    {
                        SessionBar = false
                    }
                })
                ;
            #endregion

            #region Documents

            // The lowercasing here matters because GetDocumentType compares against lowercase
            // extensions only, e.g. "Offer.PDF" becomes "offer.pdf" and gives PDF.
            this.CreateMap<string, Ralnevio.ESL.SDK.DocumentType>().ConvertUsing(s => GetDocumentType(s.ToLowerInvariant()));
            // ConvertUsing hands the whole conversion to CreateDocument, so no member-by-member
            // mapping runs afterwards for package documents.
            this.CreateMap<Data.esl_document, Ralnevio.ESL.SDK.Document>().ConvertUsing(s => CreateDocument(s));

            // Reverse map for documents returned by the SDK: the SDK document Id lands in
            // esl_esldocid, which CreateDocument later reuses as the document id when it is
            // non-blank.
            this.CreateMap<Ralnevio.ESL.SDK.Document, Data.esl_document>()
                .ForMember(d => d.Id, opt => opt.Ignore())
                .ForMember(d => d.LogicalName, opt => opt.Ignore())
                .ForMember(d => d.EntityState, opt => opt.Ignore())
                .ForMember(d => d.Attributes, opt => opt.Ignore())
                .ForMember(d => d.esl_name, opt => opt.MapFrom(s => s.Name))
                .ForMember(d => d.esl_filename, opt => opt.MapFrom(s => s.FileName))
                .ForMember(d => d.esl_description, opt => opt.MapFrom(s => s.Description))
                .ForMember(d => d.esl_esldocid, opt => opt.MapFrom(s => s.Id))
                ;

            // Template documents go through the esl_templatedocument overload of CreateDocument,
            // again with no member mapping afterwards.
            this.CreateMap<Data.esl_templatedocument, Ralnevio.ESL.SDK.Document>().ConvertUsing(s => CreateDocument(s));

            #endregion

            #region Signers

            // ConstructUsing only supplies the starting signer from ConvertSigner; unlike
            // ConvertUsing, AutoMapper still goes on to apply its member mapping to that object.
            this.CreateMap<Data.esl_signer, Ralnevio.ESL.SDK.Signer>().ConstructUsing(s => this.ConvertSigner(s));

            // Placeholder signers are written with the placeholder name as esl_name and type
            // Placeholder, and every contact field stays unset. Other signers get esl_name as
            // "First Last", e.g. "Ana" and "Lee" give "Ana Lee", and each contact field is written
            // only when non-blank. Challenge fields use PreCondition, so ChallengeQuestion[0] is
            // read only when the list has an entry and [1] only when it has more than one. A mask
            // flag is true when that question's MaskOption is MaskInput. The SMS phone is copied
            // only for SMS authentication.
            this.CreateMap<Ralnevio.ESL.SDK.Signer, Data.esl_signer>()
                .ForMember(d => d.Id, opt => opt.Ignore())
                .ForMember(d => d.LogicalName, opt => opt.Ignore())
                .ForMember(d => d.EntityState, opt => opt.Ignore())
                .ForMember(d => d.Attributes, opt => opt.Ignore())
                .ForMember(d => d.esl_ispackageowner, opt => opt.Ignore())
                .ForMember(d => d.esl_eslsignerid, opt => opt.MapFrom(s => s.Id))
                .ForMember(d => d.esl_name, opt => opt.MapFrom(s => s.IsPlaceholderSigner() ? s.PlaceholderName : string.Format("{0} {1}", s.FirstName, s.LastName)))
                .ForMember(d => d.esl_firstname, opt => opt.Condition(s => !s.IsPlaceholderSigner() && !string.IsNullOrWhiteSpace(s.FirstName)))
                .ForMember(d => d.esl_firstname, opt => opt.MapFrom(s => s.FirstName))
                .ForMember(d => d.esl_lastname, opt => opt.Condition(s => !s.IsPlaceholderSigner() && !string.IsNullOrWhiteSpace(s.LastName)))
                .ForMember(d => d.esl_lastname, opt => opt.MapFrom(s => s.LastName))
                .ForMember(d => d.esl_emailaddress, opt => opt.Condition(s => !s.IsPlaceholderSigner() && !string.IsNullOrWhiteSpace(s.Email)))
                .ForMember(d => d.esl_emailaddress, opt => opt.MapFrom(s => s.Email))
                .ForMember(d => d.esl_company, opt => opt.Condition(s => !s.IsPlaceholderSigner() && !string.IsNullOrWhiteSpace(s.Company)))
                .ForMember(d => d.esl_company, opt => opt.MapFrom(s => s.Company))
                .ForMember(d => d.esl_title, opt => opt.Condition(s => !s.IsPlaceholderSigner() && !string.IsNullOrWhiteSpace(s.Title)))
                .ForMember(d => d.esl_title, opt => opt.MapFrom(s => s.Title))
                .ForMember(d => d.esl_signertype, opt => opt.MapFrom(s => s.IsPlaceholderSigner() ? DataExtension.ToOptionSetValue(Data.esl_signertype.Placeholder) : DataExtension.ToOptionSetValue(Data.esl_signertype.SomeoneIInvite)))
                .ForMember(d => d.esl_placeholder, opt => opt.Condition(s => s.IsPlaceholderSigner()))
                .ForMember(d => d.esl_placeholder, opt => opt.MapFrom(s => s.PlaceholderName))
                .ForMember(d => d.esl_smsphone, opt => opt.Condition(s => !s.IsPlaceholderSigner() && s.AuthenticationMethod == Ralnevio.ESL.SDK.AuthenticationMethod.SMS))
                .ForMember(d => d.esl_smsphone, opt => opt.MapFrom(s => s.PhoneNumber))
                .ForMember(d => d.esl_question1, opt => opt.PreCondition(s => !s.IsPlaceholderSigner() && s.ChallengeQuestion.Any()))
                .ForMember(d => d.esl_question1, opt => opt.MapFrom(s => s.ChallengeQuestion[0].Question))
                .ForMember(d => d.esl_answer1, opt => opt.PreCondition(s => !s.IsPlaceholderSigner() && s.ChallengeQuestion.Any()))
                .ForMember(d => d.esl_answer1, opt => opt.MapFrom(s => s.ChallengeQuestion[0].Answer))
                .ForMember(d => d.esl_maskanswer1, opt => opt.PreCondition(s => !s.IsPlaceholderSigner() && s.ChallengeQuestion.Any()))
                .ForMember(d => d.esl_maskanswer1, opt => opt.MapFrom(s => s.ChallengeQuestion[0].MaskOption == Ralnevio.ESL.SDK.Challenge.MaskOptions.MaskInput))
                .ForMember(d => d.esl_question2, opt => opt.PreCondition(s => !s.IsPlaceholderSigner() && s.ChallengeQuestion.Count > 1))
                .ForMember(d => d.esl_question2, opt => opt.MapFrom(s => s.ChallengeQuestion[1].Question))
                .ForMember(d => d.esl_answer2, opt => opt.PreCondition(s => !s.IsPlaceholderSigner() && s.ChallengeQuestion.Count > 1))
                .ForMember(d => d.esl_answer2, opt => opt.MapFrom(s => s.ChallengeQuestion[1].Answer))
                .ForMember(d => d.esl_maskanswer2, opt => opt.PreCondition(s => !s.IsPlaceholderSigner() && s.ChallengeQuestion.Count > 1))
                .ForMember(d => d.esl_maskanswer2, opt => opt.MapFrom(s => s.ChallengeQuestion[1].MaskOption == Ralnevio.ESL.SDK.Challenge.MaskOptions.MaskInput))
                .ForMember(d => d.esl_authenticationmethod, opt => opt.MapFrom((s, d) =>
                {
                    // SMS and CHALLENGE map to the SMS and QA options; every other SDK method
                    // falls back to the Email option.
                    if (s.AuthenticationMethod == Ralnevio.ESL.SDK.AuthenticationMethod.SMS)
                        return DataExtension.ToOptionSetValue(Data.esl_authenticationmethod.SMS);

                    if (s.AuthenticationMethod == Ralnevio.ESL.SDK.AuthenticationMethod.CHALLENGE)
                        return DataExtension.ToOptionSetValue(Data.esl_authenticationmethod.QA);

                    return DataExtension.ToOptionSetValue(Data.esl_authenticationmethod.Email);
                }))
                ;

            // Template signers are built by the esl_templatesigner overload of ConvertSigner, in
            // the same steps as package signers.
            this.CreateMap<Data.esl_templatesigner, Ralnevio.ESL.SDK.Signer>().ConstructUsing(s => this.ConvertSigner(s));
            #endregion

            #region Signersenders

            // Builds an active account member from a signer record's email, first and last name,
            // company and title.
            this.CreateMap<Data.esl_signer, Ralnevio.ESL.SDK.AccountMember>().ConvertUsing(
                s => Ralnevio.ESL.SDK.AccountMemberBuilder
                    .NewAccountMember(s.esl_emailaddress)
                    .WithFirstName(s.esl_firstname)
                    .WithLastName(s.esl_lastname)
                    .WithCompany(s.esl_company)
                    .WithTitle(s.esl_title)
                    .WithStatus(Ralnevio.ESL.SDK.SenderStatus.ACTIVE)
                    .Build());

            // Same active account member, taken from an SDK SenderInfo instead of a record.
            this.CreateMap<Ralnevio.ESL.SDK.SenderInfo, Ralnevio.ESL.SDK.AccountMember>()
                .ConvertUsing(s => Ralnevio.ESL.SDK.AccountMemberBuilder
                    .NewAccountMember(s.Email)
                    .WithFirstName(s.FirstName)
                    .WithLastName(s.LastName)
                    .WithCompany(s.Company)
                    .WithTitle(s.Title)
                    .WithStatus(Ralnevio.ESL.SDK.SenderStatus.ACTIVE)
                    .Build());

            // Builds sender info from a signer record's email, first and last name, title and
            // company.
            this.CreateMap<Data.esl_signer, Ralnevio.ESL.SDK.SenderInfo>().ConvertUsing(
                s => Ralnevio.ESL.SDK.SenderInfoBuilder
                    .NewSenderInfo(s.esl_emailaddress)
                    .WithName(s.esl_firstname, s.esl_lastname)
                    .WithTitle(s.esl_title)
                    .WithCompany(s.esl_company)
                    .Build());

            // Same sender info, built from a template signer record.
            this.CreateMap<Data.esl_templatesigner, Ralnevio.ESL.SDK.SenderInfo>().ConvertUsing(
                s => Ralnevio.ESL.SDK.SenderInfoBuilder
                    .NewSenderInfo(s.esl_emailaddress)
                    .WithName(s.esl_firstname, s.esl_lastname)
                    .WithTitle(s.esl_title)
                    .WithCompany(s.esl_company)
                    .Build());
            #endregion

            #region Signatures

            // Mapping one signature onto another copies only the members not listed here, so the
            // target keeps its id, fields, group, role, signer email, page, X and Y position and
            // accepted state.
            this.CreateMap<Ralnevio.ESL.SDK.Signature, Ralnevio.ESL.SDK.Signature>()
                .ForMember(d => d.Id, opt => opt.Ignore())
                .ForMember(d => d.Fields, opt => opt.Ignore())
                .ForMember(d => d.GroupId, opt => opt.Ignore())
                .ForMember(d => d.RoleId, opt => opt.Ignore())
                .ForMember(d => d.SignerEmail, opt => opt.Ignore())
                .ForMember(d => d.Page, opt => opt.Ignore())
                .ForMember(d => d.X, opt => opt.Ignore())
                .ForMember(d => d.Y, opt => opt.Ignore())
                .ForMember(d => d.Accepted, opt => opt.Ignore())
                ;
            #endregion

        }
        /// <summary>
        /// The placeholder check comes first because a placeholder signer is built from nothing but
        /// its placeholder name; every other step applies only to invited signers.
        /// </summary>
        private Ralnevio.ESL.SDK.Signer ConvertSigner(Data.esl_signer s)
        {
            if (s.esl_signertype.Value == DataExtension.ToInt(Data.esl_signertype.Placeholder))
                return Ralnevio.ESL.SDK.Builder.SignerBuilder.NewSignerPlaceholder(new Ralnevio.ESL.SDK.Placeholder(s.esl_placeholder)).Build();

            var builder = Ralnevio.ESL.SDK.Builder.SignerBuilder
                .NewSignerWithEmail(s.esl_emailaddress)
                .WithFirstName(s.esl_firstname)
                .WithLastName(s.esl_lastname);

            // The stored option value is turned into the record's enum so the switch can name its
            // cases.
            var authenticationMethod = s.esl_authenticationmethod.ToEnum<Data.esl_authenticationmethod>();

            switch (authenticationMethod)
            {
                case renmeRia.Connector.Data.esl_authenticationmethod.QA:
                    // A challenge is attached only when the first question and answer are both
                    // present; a missing second question or answer is sent as "<NotSet>".
                    if (s.esl_question1 != null && s.esl_answer1 != null)
                    {
                        var challengeBuilder = Ralnevio.ESL.SDK.Builder.ChallengeBuilder.FirstQuestion(s.esl_question1 ?? "<NotSet>").Answer(s.esl_answer1 ?? "<NotSet>");
                        challengeBuilder = challengeBuilder.SecondQuestion(s.esl_question2 ?? "<NotSet>").Answer(s.esl_answer2 ?? "<NotSet>");
                        builder.ChallengedWithQuestions(challengeBuilder);
                    }
                    break;
                // SMS authentication sends the code to the record's SMS phone.
                case renmeRia.Connector.Data.esl_authenticationmethod.SMS:
                    builder.WithSMSSentTo(s.esl_smsphone);
                    break;
                // Any method other than QA and SMS authenticates by email.
                default:
                    builder.WithAuthentication(new Ralnevio.ESL.SDK.Authentication(Ralnevio.ESL.SDK.AuthenticationMethod.EMAIL));
                    break;
            }

            builder.WithTitle(s.esl_title);
            builder.WithCompany(s.esl_company);
            builder.WithEmailMessage(s.esl_message);

            // Reassignment and email delivery are enabled only for a stored true; null and false
            // both leave them off.
            if (s.esl_reassign == true)
                builder.CanChangeSigner();

            if (s.esl_deliveryoption == true)
                builder.DeliverSignedDocumentsByEmail();

            // A missing signing order becomes 0.
            builder.SigningOrder(s.esl_signingorder.GetValueOrDefault());

            var signer = builder.Build();

            // These two are set on the built signer rather than through the builder: a non-blank
            // placeholder name, and a non-blank esl_name, which becomes the signer's Role.
            if (!string.IsNullOrWhiteSpace(s.esl_placeholder))
                signer.PlaceholderName = s.esl_placeholder;

            if (!string.IsNullOrWhiteSpace(s.esl_name))
                signer.Role = s.esl_name;

            return signer;
        }

        /// <summary>
        /// Template counterpart of ConvertSigner: it switches on the raw option value against the
        /// enum values cast to int, and passes the second question and answer through without a
        /// "&lt;NotSet&gt;" fallback.
        /// </summary>
        private Ralnevio.ESL.SDK.Signer ConvertSigner(Data.esl_templatesigner s)
        {
            if (s.esl_signertype.Value == DataExtension.ToInt(Data.esl_signertype.Placeholder))
                return Ralnevio.ESL.SDK.Builder.SignerBuilder.NewSignerPlaceholder(new Ralnevio.ESL.SDK.Placeholder(s.esl_placeholder)).Build();

            var builder = Ralnevio.ESL.SDK.Builder.SignerBuilder
                .NewSignerWithEmail(s.esl_emailaddress)
                .WithFirstName(s.esl_firstname)
                .WithLastName(s.esl_lastname);

            var authenticationMethod = s.esl_authenticationmethod.Value;

            switch (authenticationMethod)
            {
                case (int)renmeRia.Connector.Data.esl_authenticationmethod.QA:
                    // Same rule as for package signers: a challenge is attached only when question
                    // 1 and answer 1 are both non-null.
                    if (s.esl_question1 != null && s.esl_answer1 != null)
                    {
                        var challengeBuilder = Ralnevio.ESL.SDK.Builder.ChallengeBuilder.FirstQuestion(s.esl_question1).Answer(s.esl_answer1);
                        challengeBuilder = challengeBuilder.SecondQuestion(s.esl_question2).Answer(s.esl_answer2);
                        builder = builder.ChallengedWithQuestions(challengeBuilder);
                    }
                    break;
                case (int)renmeRia.Connector.Data.esl_authenticationmethod.SMS:
                    builder = builder.WithSMSSentTo(s.esl_smsphone);
                    break;
                default:
                    builder.WithAuthentication(new Ralnevio.ESL.SDK.Authentication(Ralnevio.ESL.SDK.AuthenticationMethod.EMAIL));
                    break;
            }

            builder.WithTitle(s.esl_title);
            builder.WithCompany(s.esl_company);
            builder.WithEmailMessage(s.esl_message);

            if (s.esl_reassign == true)
                builder.CanChangeSigner();

            if (s.esl_deliveryoption == true)
                builder.DeliverSignedDocumentsByEmail();

            // Signing order, 0 when missing, is set in the same chain that builds the signer.
            var signer = builder.SigningOrder(s.esl_signingorder.GetValueOrDefault()).Build();

            if (!string.IsNullOrWhiteSpace(s.esl_placeholder))
                signer.PlaceholderName = s.esl_placeholder;

            if (!string.IsNullOrWhiteSpace(s.esl_name))
                signer.Role = s.esl_name;

            return signer;
        }
        /// <summary>
        /// Expects an already-lowercased name; any name not ending in .pdf, .rtf or .odt yields
        /// WORD, e.g. "notes.txt" as well as "terms.docx".
        /// </summary>
        private Ralnevio.ESL.SDK.DocumentType GetDocumentType(string s)
        {
            if (s.EndsWith(".pdf"))
                return Ralnevio.ESL.SDK.DocumentType.PDF;

            if (s.EndsWith(".rtf"))
                return Ralnevio.ESL.SDK.DocumentType.RTF;

            if (s.EndsWith(".odt"))
                return Ralnevio.ESL.SDK.DocumentType.ODT;

            if (s.EndsWith(".doc") || s.EndsWith(".docx"))
                return Ralnevio.ESL.SDK.DocumentType.WORD;

            return Ralnevio.ESL.SDK.DocumentType.WORD;
        }

        /// <summary>
        /// The document name drops the extension, e.g. "Lease.PDF" gives "Lease", while the type
        /// comes from the lowercased full name and the record bytes are wrapped in a MemoryStream.
        /// A missing order becomes index 0, a null description becomes an empty string, and field
        /// extraction is enabled.
        /// </summary>
        Ralnevio.ESL.SDK.Document CreateDocument(Data.esl_document s)
        {
            var builder = Ralnevio.ESL.SDK.Builder.DocumentBuilder.NewDocumentNamed(System.IO.Path.GetFileNameWithoutExtension(s.esl_name))
                .AtIndex(s.esl_documentorder.GetValueOrDefault())
                .FromStream(new MemoryStream(s.DocumentBytes), GetDocumentType(s.esl_name.ToLowerInvariant()))
                .WithDescription(s.esl_description ?? string.Empty)
                .EnableExtraction();

            // An id is set only when the record already holds an SDK document id, so a document
            // without one gets no id from here.
            if (!string.IsNullOrWhiteSpace(s.esl_esldocid))
                builder.WithId(s.esl_esldocid);

            var result = builder.Build();
            // FileName keeps the full original name with its extension, e.g. "Lease.PDF", which
            // the reverse map copies back to esl_filename.
            result.FileName = s.esl_name;

            return result;
        }

        /// <summary>
        /// Template-document counterpart: same name, index, stream, type and extraction steps, but
        /// the description is passed as stored and FileName is not set after Build.
        /// </summary>
        Ralnevio.ESL.SDK.Document CreateDocument(Data.esl_templatedocument s)
        {
            var builder = Ralnevio.ESL.SDK.Builder.DocumentBuilder.NewDocumentNamed(System.IO.Path.GetFileNameWithoutExtension(s.esl_name))
                .AtIndex(s.esl_documentorder.GetValueOrDefault())
                .FromStream(new MemoryStream(s.DocumentBytes), GetDocumentType(s.esl_name.ToLowerInvariant()))
                .WithDescription(s.esl_description)
                .EnableExtraction();

            if (!string.IsNullOrWhiteSpace(s.esl_esldocid))
                builder.WithId(s.esl_esldocid);

            return builder.Build();
        }
    }
}
