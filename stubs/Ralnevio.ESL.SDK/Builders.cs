// Stands in for the Ralnevio ESL .NET SDK's fluent builders (the ESL service behind it is in EslClient.cs). Each
// builder changes itself and returns itself; Build() hands out a fresh copy and can be called again.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Ralnevio.ESL.SDK
{
    public class AccountMemberBuilder
    {
        private readonly AccountMember _m = new AccountMember();

        public static AccountMemberBuilder NewAccountMember(string email) => new AccountMemberBuilder().Set(m => m.Email = email);
        public AccountMemberBuilder WithFirstName(string firstName) => Set(m => m.FirstName = firstName);
        public AccountMemberBuilder WithLastName(string lastName) => Set(m => m.LastName = lastName);
        public AccountMemberBuilder WithCompany(string company) => Set(m => m.Company = company);
        public AccountMemberBuilder WithTitle(string title) => Set(m => m.Title = title);
        public AccountMemberBuilder WithStatus(SenderStatus status) => Set(m => m.Status = status);
        public AccountMember Build() => _m.Copy();

        private AccountMemberBuilder Set(Action<AccountMember> change) { change(_m); return this; }
    }

    public class SenderInfoBuilder
    {
        private readonly SenderInfo _s = new SenderInfo();

        public static SenderInfoBuilder NewSenderInfo(string email) => new SenderInfoBuilder().Set(s => s.Email = email);
        public SenderInfoBuilder WithName(string firstName, string lastName) => Set(s => { s.FirstName = firstName; s.LastName = lastName; });
        public SenderInfoBuilder WithTitle(string title) => Set(s => s.Title = title);
        public SenderInfoBuilder WithCompany(string company) => Set(s => s.Company = company);
        public SenderInfo Build() => _s.Copy();

        private SenderInfoBuilder Set(Action<SenderInfo> change) { change(_s); return this; }
    }

    /// <summary>Passed as it is to EventNotificationService.Register.</summary>
    public class EventNotificationConfigBuilder
    {
        internal string Url;
        internal readonly List<NotificationEvent> Events = new List<NotificationEvent>();

        public static EventNotificationConfigBuilder NewEventNotificationConfig(string url) => new EventNotificationConfigBuilder { Url = url };

        public EventNotificationConfigBuilder ForEvent(NotificationEvent notificationEvent)
        {
            if (!Events.Contains(notificationEvent)) Events.Add(notificationEvent);
            return this;
        }
    }
}

namespace Ralnevio.ESL.SDK.Builder
{
    public class SignerBuilder
    {
        private readonly Signer _s = new Signer();

        public static SignerBuilder NewSignerWithEmail(string email) => new SignerBuilder().Set(s => s.Email = email);

        public static SignerBuilder NewSignerPlaceholder(Placeholder placeholder) =>
            new SignerBuilder().Set(s => { s.IsPlaceholder = true; s.Id = placeholder?.Id; s.PlaceholderName = placeholder?.Name; });

        public SignerBuilder WithFirstName(string firstName) => Set(s => s.FirstName = firstName);
        public SignerBuilder WithLastName(string lastName) => Set(s => s.LastName = lastName);
        public SignerBuilder WithTitle(string title) => Set(s => s.Title = title);
        public SignerBuilder WithCompany(string company) => Set(s => s.Company = company);
        public SignerBuilder WithEmailMessage(string message) => Set(s => s.EmailMessage = message);
        public SignerBuilder CanChangeSigner() => Set(s => s.CanChangeSigner = true);
        public SignerBuilder DeliverSignedDocumentsByEmail() => Set(s => s.DeliverSignedDocumentsByEmail = true);
        public SignerBuilder SigningOrder(int order) => Set(s => s.SigningOrder = order);
        public SignerBuilder WithAuthentication(Authentication authentication) => Set(s => s.AuthenticationMethod = authentication?.Method ?? AuthenticationMethod.EMAIL);
        public SignerBuilder WithSMSSentTo(string phoneNumber) => Set(s => { s.AuthenticationMethod = AuthenticationMethod.SMS; s.PhoneNumber = phoneNumber; });

        public SignerBuilder ChallengedWithQuestions(ChallengeBuilder challenges) =>
            Set(s => { s.AuthenticationMethod = AuthenticationMethod.CHALLENGE; s.ChallengeQuestion = challenges?.Build() ?? new List<Challenge>(); });

        public Signer Build() => _s.Copy();

        private SignerBuilder Set(Action<Signer> change) { change(_s); return this; }
    }

    public class ChallengeBuilder
    {
        private readonly List<Challenge> _challenges = new List<Challenge>();

        public static ChallengeBuilder FirstQuestion(string question) => new ChallengeBuilder().SecondQuestion(question);

        public ChallengeBuilder SecondQuestion(string question)
        {
            _challenges.Add(new Challenge(question, null));
            return this;
        }

        /// <summary>Answers the question asked last.</summary>
        public ChallengeBuilder Answer(string answer)
        {
            var last = _challenges.Count - 1;
            _challenges[last] = new Challenge(_challenges[last].Question, answer);
            return this;
        }

        internal List<Challenge> Build() => _challenges.ToList();
    }

    public class DocumentBuilder
    {
        private readonly Document _d = new Document();

        public static DocumentBuilder NewDocumentNamed(string name) => new DocumentBuilder().Set(d => d.Name = name);
        public DocumentBuilder WithId(string id) => Set(d => d.Id = id);
        public DocumentBuilder AtIndex(int index) => Set(d => d.Index = index);
        public DocumentBuilder WithDescription(string description) => Set(d => d.Description = description);
        public DocumentBuilder EnableExtraction() => Set(d => d.Extract = true);

        public DocumentBuilder FromStream(Stream stream, DocumentType type)
        {
            var bytes = new MemoryStream();
            stream.CopyTo(bytes);
            return Set(d => { d.Content = bytes.ToArray(); d.Type = type; });
        }

        public Document Build() => _d.Copy();

        private DocumentBuilder Set(Action<Document> change) { change(_d); return this; }
    }

    public class SignatureBuilder
    {
        private readonly Signature _s = new Signature();

        public static SignatureBuilder SignatureFor(string email) => For(email, "FULL_NAME");
        public static SignatureBuilder InitialsFor(string email) => For(email, "INITIALS");
        public static SignatureBuilder CaptureFor(string email) => For(email, "CAPTURE");
        public static SignatureBuilder MobileCaptureFor(string email) => For(email, "MOBILE_CAPTURE");

        public SignatureBuilder WithName(string name) => Set(s => s.Name = name);
        public SignatureBuilder OnPage(int page) => Set(s => s.Page = page);
        public SignatureBuilder AtPosition(double x, double y) => Set(s => { s.X = x; s.Y = y; });
        public SignatureBuilder WithSize(double width, double height) => Set(s => { s.Width = width; s.Height = height; });
        public SignatureBuilder WithPositionExtracted() => Set(s => s.Extract = true);
        public SignatureBuilder WithPositionAnchor(TextAnchor anchor) => Set(s => s.Anchor = anchor);
        public Signature Build() => _s.Copy();

        private static SignatureBuilder For(string email, string kind) => new SignatureBuilder().Set(s => { s.SignerEmail = email; s.Kind = kind; });
        private SignatureBuilder Set(Action<Signature> change) { change(_s); return this; }
    }

    public class FieldBuilder
    {
        /// <summary>The value of a checked check box or radio button.</summary>
        public const string SELECTED_VALUE = "X";

        private readonly Field _f = new Field();
        private FieldValidatorBuilder _validator;

        public static FieldBuilder SignerName() => Of("SIGNER_NAME", "{signer.name}");
        public static FieldBuilder SignatureDate() => Of("SIGNATURE_DATE", "{signature.date}");
        public static FieldBuilder SignerCompany() => Of("SIGNER_COMPANY", "{signer.company}");
        public static FieldBuilder SignerTitle() => Of("SIGNER_TITLE", "{signer.title}");
        public static FieldBuilder QRCode() => Of("QR_CODE");
        public static FieldBuilder Label() => Of("LABEL");
        public static FieldBuilder TextArea() => Of("TEXT_AREA");
        public static FieldBuilder CheckBox() => Of("CHECK_BOX");
        public static FieldBuilder DropList() => Of("DROP_LIST");
        public static FieldBuilder TextField() => Of("TEXT_FIELD");
        public static FieldBuilder RadioButton(string group) => Of("RADIO").Set(f => f.Group = group);

        public FieldBuilder WithName(string name) => Set(f => f.Name = name);
        public FieldBuilder WithValue(string value) => Set(f => f.Value = value);
        public FieldBuilder OnPage(int page) => Set(f => f.Page = page);
        public FieldBuilder AtPosition(double x, double y) => Set(f => { f.X = x; f.Y = y; });
        public FieldBuilder WithSize(double width, double height) => Set(f => { f.Width = width; f.Height = height; });
        public FieldBuilder WithPositionExtracted() => Set(f => f.Extract = true);
        public FieldBuilder WithPositionAnchor(TextAnchor anchor) => Set(f => f.Anchor = anchor);

        /// <summary>The validator builder is read when the field is built.</summary>
        public FieldBuilder WithValidation(FieldValidatorBuilder validator)
        {
            _validator = validator;
            return this;
        }

        public Field Build()
        {
            var field = _f.Copy();
            if (_validator == null) return field;
            field.Required = _validator.IsRequired;
            field.Options = _validator.Options.ToList();
            return field;
        }

        private static FieldBuilder Of(string style, string binding = null) => new FieldBuilder().Set(f => { f.Style = new FieldStyle(style); f.Binding = binding; });
        private FieldBuilder Set(Action<Field> change) { change(_f); return this; }
    }

    public class FieldValidatorBuilder
    {
        internal bool IsRequired;
        internal readonly List<string> Options = new List<string>();

        public static FieldValidatorBuilder Basic() => new FieldValidatorBuilder();

        public FieldValidatorBuilder Required()
        {
            IsRequired = true;
            return this;
        }

        public FieldValidatorBuilder WithOption(string option)
        {
            Options.Add(option);
            return this;
        }
    }

    public class TextAnchorBuilder
    {
        private readonly TextAnchor _a = new TextAnchor();

        public static TextAnchorBuilder NewTextAnchor(string text) => new TextAnchorBuilder().Set(a => a.Text = text);
        public TextAnchorBuilder WithCharacter(int character) => Set(a => a.Character = character);
        public TextAnchorBuilder WithOccurrence(int occurrence) => Set(a => a.Occurrence = occurrence);
        public TextAnchorBuilder WithOffset(int x, int y) => Set(a => { a.XOffset = x; a.YOffset = y; });
        public TextAnchorBuilder WithSize(int width, int height) => Set(a => { a.Width = width; a.Height = height; });
        public TextAnchorBuilder AtPosition(TextAnchorPosition position) => Set(a => a.Position = position);
        public TextAnchor Build() => _a.Copy();

        private TextAnchorBuilder Set(Action<TextAnchor> change) { change(_a); return this; }
    }
}
