// Stands in for the Ralnevio ESL .NET SDK and the ESL service: the data types of packages, signers, documents,
// signatures and fields, as the plug-ins use them. Copy() gives the detached copies the service hands out and keeps.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Ralnevio.ESL.SDK
{
    public enum DocumentPackageStatus { DRAFT, SENT, COMPLETED, ARCHIVED, DECLINED, OPTED_OUT, TRASHED }

    public enum AuthenticationMethod { EMAIL, SMS, CHALLENGE }

    public enum Visibility { ACCOUNT }

    public enum SenderStatus { ACTIVE }

    public enum TextAnchorPosition { TOPLEFT }

    public enum NotificationEvent
    {
        PACKAGE_CREATE, PACKAGE_ACTIVATE, PACKAGE_DEACTIVATE, PACKAGE_READY_FOR_COMPLETION, PACKAGE_COMPLETE,
        PACKAGE_EXPIRE, PACKAGE_OPT_OUT, PACKAGE_DECLINE, PACKAGE_TRASH, PACKAGE_RESTORE, PACKAGE_DELETE, SIGNER_COMPLETE
    }

    public class PackageId
    {
        private readonly string _id;
        public PackageId(string id) { _id = id; }
        public override string ToString() => _id;
    }

    public class DocumentPackage
    {
        public DocumentPackage(PackageId id, string name, bool autocomplete, IList<Signer> signers, IList<Signer> placeholders, IList<Document> documents)
        {
            Id = id;
            Name = name;
            Autocomplete = autocomplete;
            Signers = signers ?? new List<Signer>();
            Placeholders = placeholders ?? new List<Signer>();
            Documents = documents ?? new List<Document>();
        }

        public PackageId Id { get; set; }
        public string Name { get; internal set; }
        public bool Autocomplete { get; internal set; }
        public string Description { get; set; }
        public SenderInfo SenderInfo { get; set; }
        public DocumentPackageAttributes Attributes { get; set; }
        public DocumentPackageSettings Settings { get; set; }
        public string EmailMessage { get; set; }
        public DateTime? ExpiryDate { get; set; }
        public CultureInfo Language { get; set; }
        public Visibility Visibility { get; set; }
        public IList<Signer> Signers { get; set; }
        public IList<Signer> Placeholders { get; set; }
        public IList<Document> Documents { get; set; }
        public DocumentPackageStatus Status { get; internal set; }
        public string Consent { get; }
        public DateTime? UpdatedDate { get; internal set; }
        public IList<string> Messages { get; private set; } = new List<string>();
        public bool Notarized { get; }
        public bool Trashed { get; internal set; }

        /// <summary>The email signer with exactly this email (ordinal), or null.</summary>
        public Signer GetSigner(string email) => Signers.FirstOrDefault(s => s.Email == email);

        internal DocumentPackage Copy()
        {
            var c = (DocumentPackage)MemberwiseClone();
            c.Attributes = Attributes?.Copy();
            c.Settings = Settings?.Copy();
            c.Signers = Signers.Select(s => s.Copy()).ToList();
            c.Placeholders = Placeholders.Select(s => s.Copy()).ToList();
            c.Documents = Documents.Select(d => d.Copy()).ToList();
            c.Messages = Messages.ToList();
            return c;
        }
    }

    public class DocumentPackageAttributes
    {
        public IDictionary<string, object> Contents { get; private set; } = new Dictionary<string, object>();

        public void Append(string name, object value) => Contents[name] = value;

        internal DocumentPackageAttributes Copy() => new DocumentPackageAttributes { Contents = new Dictionary<string, object>(Contents) };
    }

    public class DocumentPackageSettings
    {
        public bool EnableOptOut { get; set; }
        public bool EnableInPerson { get; set; }
        public CeremonyLayoutSettings CeremonyLayoutSettings { get; set; }

        internal DocumentPackageSettings Copy()
        {
            var c = (DocumentPackageSettings)MemberwiseClone();
            c.CeremonyLayoutSettings = CeremonyLayoutSettings == null ? null : new CeremonyLayoutSettings { SessionBar = CeremonyLayoutSettings.SessionBar };
            return c;
        }
    }

    public class CeremonyLayoutSettings
    {
        public bool SessionBar { get; set; }
    }

    public class SenderInfo
    {
        internal SenderInfo() { }
        public string Email { get; internal set; }
        public string FirstName { get; internal set; }
        public string LastName { get; internal set; }
        public string Company { get; internal set; }
        public string Title { get; internal set; }
        internal SenderInfo Copy() => (SenderInfo)MemberwiseClone();
    }

    public class AccountMember
    {
        internal AccountMember() { }
        public string Email { get; internal set; }
        public string FirstName { get; internal set; }
        public string LastName { get; internal set; }
        public string Company { get; internal set; }
        public string Title { get; internal set; }
        public SenderStatus Status { get; internal set; }
        internal AccountMember Copy() => (AccountMember)MemberwiseClone();
    }

    public class Authentication
    {
        public Authentication(AuthenticationMethod method) { Method = method; }
        public AuthenticationMethod Method { get; }
    }

    public class Challenge
    {
        public enum MaskOptions { None, MaskInput }

        internal Challenge(string question, string answer) { Question = question; Answer = answer; }
        public string Question { get; }
        public string Answer { get; }
        public MaskOptions MaskOption { get; }
    }

    public class Placeholder
    {
        public Placeholder(string name) : this(null, name) { }
        public Placeholder(string id, string name) { Id = id; Name = name; }
        public string Id { get; }
        public string Name { get; }
    }

    public class Signer
    {
        internal Signer() { }
        internal bool IsPlaceholder;
        internal string EmailMessage;
        internal bool CanChangeSigner, DeliverSignedDocumentsByEmail;

        public string Id { get; set; }
        public string Email { get; internal set; }
        public string FirstName { get; internal set; }
        public string LastName { get; internal set; }
        public string Title { get; internal set; }
        public string Company { get; internal set; }
        public int SigningOrder { get; set; }
        public AuthenticationMethod AuthenticationMethod { get; internal set; }
        public string PhoneNumber { get; internal set; }
        public IList<Challenge> ChallengeQuestion { get; internal set; } = new List<Challenge>();
        public string PlaceholderName { get; set; }
        public string Role { get; set; }

        /// <summary>True only for a signer built as a placeholder, whatever its PlaceholderName.</summary>
        public bool IsPlaceholderSigner() => IsPlaceholder;

        internal Signer Copy()
        {
            var c = (Signer)MemberwiseClone();
            c.ChallengeQuestion = ChallengeQuestion.ToList();
            return c;
        }
    }

    public class Document
    {
        internal Document() { }
        internal byte[] Content;
        internal DocumentType Type;
        internal bool Extract;

        public string Id { get; set; }
        public string Name { get; internal set; }
        public string FileName { get; set; }
        public string Description { get; internal set; }
        public int Index { get; set; }
        public IList<Signature> Signatures { get; private set; } = new List<Signature>();
        public IList<Field> Fields { get; private set; } = new List<Field>();
        public IList<Field> QRCodes { get; private set; } = new List<Field>();

        public void AddSignatures(IList<Signature> signatures) { foreach (var s in signatures) Signatures.Add(s); }
        public void AddFields(IList<Field> fields) { foreach (var f in fields) Fields.Add(f); }
        public void AddQRCodes(IList<Field> codes) { foreach (var f in codes) QRCodes.Add(f); }

        internal Document Copy()
        {
            var c = (Document)MemberwiseClone();
            c.Content = (byte[])Content?.Clone();
            c.Signatures = Signatures.Select(s => s.Copy()).ToList();
            c.Fields = Fields.Select(f => f.Copy()).ToList();
            c.QRCodes = QRCodes.Select(f => f.Copy()).ToList();
            return c;
        }
    }

    public class SignatureId
    {
        internal SignatureId(string id) { Id = id; }
        public string Id { get; }
    }

    public class Signature
    {
        internal Signature() { }
        internal string Kind;
        internal bool Extract;
        internal TextAnchor Anchor;

        public SignatureId Id { get; internal set; }
        public string Name { get; internal set; }
        public string SignerEmail { get; internal set; }
        public IList<Field> Fields { get; private set; } = new List<Field>();
        public string GroupId { get; }
        public string RoleId { get; }
        public int Page { get; internal set; }
        public double X { get; internal set; }
        public double Y { get; internal set; }
        public double Width { get; internal set; }
        public double Height { get; internal set; }
        public bool Accepted { get; }

        internal Signature Copy()
        {
            var c = (Signature)MemberwiseClone();
            c.Fields = Fields.Select(f => f.Copy()).ToList();
            return c;
        }
    }

    public class FieldStyle
    {
        private readonly string _name;
        internal FieldStyle(string name) { _name = name; }
        public string GetName() => _name;
    }

    public class Field
    {
        internal Field() { }
        internal int Page;
        internal bool Extract;
        internal TextAnchor Anchor;
        internal string Group;
        internal bool Required;
        internal List<string> Options = new List<string>();

        public string Id { get; internal set; }
        public string Name { get; internal set; }
        public string Value { get; internal set; }
        public string Binding { get; internal set; }
        public FieldStyle Style { get; internal set; }
        public double X { get; internal set; }
        public double Y { get; internal set; }
        public double Width { get; internal set; }
        public double Height { get; internal set; }

        internal Field Copy()
        {
            var c = (Field)MemberwiseClone();
            c.Options = Options.ToList();
            return c;
        }
    }

    /// <summary>Places a signature or field by a text found in the document.</summary>
    public class TextAnchor
    {
        internal TextAnchor() { }
        internal string Text;
        internal int Character, Occurrence, XOffset, YOffset, Width, Height;
        internal TextAnchorPosition Position;
        internal TextAnchor Copy() => (TextAnchor)MemberwiseClone();
    }
}
