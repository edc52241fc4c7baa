// Stands in for the Ralnevio ESL .NET SDK's client together with the ESL service it talks to, run in process: one
// process-wide, thread-safe store per API URL keeps the packages and templates (a template is a package with the
// IsTemplate attribute), account members, session tokens and event registrations that every client on that URL sees.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Ralnevio.ESL.SDK
{
    public class EslClient
    {
        private readonly EslStore _store;

        /// <summary>Refuses a blank API key and an API URL that is not an absolute http(s) URL.</summary>
        public EslClient(string apiKey, string apiUrl)
        {
            if (string.IsNullOrWhiteSpace(apiKey)) throw new ArgumentException("The API key is blank.", nameof(apiKey));
            if (!Uri.TryCreate(apiUrl, UriKind.Absolute, out var url) || (url.Scheme != Uri.UriSchemeHttp && url.Scheme != Uri.UriSchemeHttps))
                throw new ArgumentException($"The API URL '{apiUrl}' is not an absolute http(s) URL.", nameof(apiUrl));

            _store = EslStore.For(url.AbsoluteUri.TrimEnd('/'));
            PackageService = new EslPackageService(_store);
            TemplateService = new EslTemplateService(_store);
            AccountService = new EslAccountService(_store);
            AuthenticationTokenService = new EslAuthenticationTokenService(_store);
            SystemService = new EslSystemService();
            EventNotificationService = new EslEventNotificationService(_store, apiKey);
            ApprovalService = new EslApprovalService(_store);
            QrCodeService = new EslQrCodeService(_store);
        }

        public EslPackageService PackageService { get; }
        public EslTemplateService TemplateService { get; }
        public EslAccountService AccountService { get; }
        public EslAuthenticationTokenService AuthenticationTokenService { get; }
        public EslSystemService SystemService { get; }
        public EslEventNotificationService EventNotificationService { get; }
        public EslApprovalService ApprovalService { get; }
        public EslQrCodeService QrCodeService { get; }

        /// <summary>A new draft; placeholder signers become placeholders, and only placeholders with an id are added.</summary>
        public PackageId CreatePackage(DocumentPackage package) => _store.Create(package, false);

        public PackageId CreateTemplate(DocumentPackage template) => _store.Create(template, true);

        /// <summary>A new draft with the template's content, under the given package's name, sender and attributes.</summary>
        public PackageId CreatePackageFromTemplate(PackageId templateId, DocumentPackage package) => _store.CreateFromTemplate(templateId, package);

        public DocumentPackage GetPackage(PackageId id) => _store.Read(id, e => e.Package.Copy());

        public void UpdatePackage(PackageId id, DocumentPackage package) => _store.Change(id, e => e.Update(package));

        public void SendPackage(PackageId id) => _store.Change(id, e => e.Send());

        public Document UploadDocument(Document document, PackageId id) => _store.Change(id, e => e.Upload(document));

        public byte[] DownloadDocument(PackageId id, string documentId) =>
            _store.Read(id, e => (byte[])e.Package.Documents.FirstOrDefault(d => d.Id == documentId)?.Content.Clone());

        public byte[] DownloadEvidenceSummary(PackageId id) => _store.Read(id, e => Encoding.UTF8.GetBytes(e.Summary()));
    }

    public class EslPackageService
    {
        private readonly EslStore _store;
        internal EslPackageService(EslStore store) { _store = store; }

        /// <summary>A sent package goes back to draft.</summary>
        public void Edit(PackageId id) => _store.Change(id, e => { if (e.Package.Status == DocumentPackageStatus.SENT) e.Package.Status = DocumentPackageStatus.DRAFT; });

        public void DeletePackage(PackageId id) => _store.Delete(id);

        public void Archive(PackageId id) => _store.Change(id, e => e.PutAway(DocumentPackageStatus.ARCHIVED));

        public void Trash(PackageId id) => _store.Change(id, e => e.PutAway(DocumentPackageStatus.TRASHED));

        /// <summary>Back to the status before the last Archive or Trash; nothing happens to a package that is neither.</summary>
        public void Restore(PackageId id) => _store.Change(id, e => e.Restore());

        /// <summary>Keeps the signer's id when the package does not use it yet, and returns the id it got.</summary>
        public string AddSigner(PackageId id, Signer signer) => _store.Change(id, e => e.AddSigner(signer));

        public void UpdateSigner(PackageId id, Signer signer) => _store.Change(id, e => e.UpdateSigner(signer));

        public void RemoveSigner(PackageId id, string signerId) => _store.Change(id, e => e.RemoveSigner(signerId));

        /// <summary>Takes the signing order of each listed signer the package still has; the others are ignored.</summary>
        public void OrderSigners(DocumentPackage package) => _store.Change(package.Id, e =>
        {
            foreach (var signer in package.Signers)
            {
                var stored = e.FindSigner(signer.Id);
                if (stored != null) stored.SigningOrder = signer.SigningOrder;
            }
        });

        public void DeleteDocument(PackageId id, string documentId) => _store.Change(id, e => e.Package.Documents.Remove(e.FindDocument(documentId)));

        public void UpdateDocumentMetadata(DocumentPackage package, Document document) => _store.Change(package.Id, e =>
        {
            var stored = e.FindDocument(document.Id);
            stored.Name = document.Name;
            stored.FileName = document.FileName;
            stored.Description = document.Description;
            stored.Index = document.Index;
        });
    }

    public class EslTemplateService
    {
        private readonly EslStore _store;
        internal EslTemplateService(EslStore store) { _store = store; }

        public void Update(DocumentPackage template) => _store.Change(template.Id, e => e.Update(template));

        /// <summary>Adds a placeholder to a package or template; one with the same id is renamed instead.</summary>
        public Placeholder AddPlaceholder(PackageId id, Placeholder placeholder) => _store.Change(id, e =>
        {
            var stored = e.AddPlaceholder(new Signer { IsPlaceholder = true, Id = placeholder.Id, PlaceholderName = placeholder.Name });
            return new Placeholder(stored.Id, stored.PlaceholderName);
        });
    }

    public class EslAccountService
    {
        private readonly EslStore _store;
        internal EslAccountService(EslStore store) { _store = store; }

        /// <summary>Adds the member, or replaces the one with the same email.</summary>
        public void InviteUser(AccountMember member) => _store.Invite(member);
    }

    public class EslAuthenticationTokenService
    {
        private readonly EslStore _store;
        internal EslAuthenticationTokenService(EslStore store) { _store = store; }

        public string CreateSenderAuthenticationToken(PackageId id) => _store.Read(id, e => e.NewToken("sender " + e.Package.SenderInfo.Email));

        /// <summary>The email must be a signer's, compared case-insensitively.</summary>
        public string CreateSignerAuthenticationToken(PackageId id, string email) => _store.Read(id, e =>
        {
            var signer = e.Package.Signers.FirstOrDefault(s => string.Equals(s.Email, email, StringComparison.OrdinalIgnoreCase))
                ?? throw new KeyNotFoundException($"'{email}' is not a signer of package {id}.");
            return e.NewToken("signer " + signer.Id);
        });
    }

    public class EslSystemService
    {
        internal EslSystemService() { }

        public string GetApplicationVersion() => typeof(EslSystemService).Assembly.GetName().Version.ToString();
    }

    public class EslEventNotificationService
    {
        private readonly EslStore _store;
        private readonly string _apiKey;
        internal EslEventNotificationService(EslStore store, string apiKey) { _store = store; _apiKey = apiKey; }

        /// <summary>Replaces the account's callback URL and events.</summary>
        public void Register(EventNotificationConfigBuilder config) => _store.Register(_apiKey, config);
    }

    public class EslApprovalService
    {
        private readonly EslStore _store;
        internal EslApprovalService(EslStore store) { _store = store; }

        public void AddApproval(DocumentPackage package, string documentId, Signature signature) =>
            _store.Change(package.Id, e => e.FindDocument(documentId).Signatures.Add(EslStore.Entry.Stamp(signature.Copy())));

        public void ModifyApproval(DocumentPackage package, string documentId, Signature signature) => _store.Change(package.Id, e =>
        {
            var signatures = e.FindDocument(documentId).Signatures;
            var stored = signatures.FirstOrDefault(s => s.Id.Id == signature.Id?.Id)
                ?? throw new KeyNotFoundException($"Document '{documentId}' has no signature '{signature.Id?.Id}'.");
            signatures[signatures.IndexOf(stored)] = EslStore.Entry.Stamp(signature.Copy());
        });
    }

    public class EslQrCodeService
    {
        private readonly EslStore _store;
        internal EslQrCodeService(EslStore store) { _store = store; }

        public string AddQRCode(PackageId id, string documentId, Field qrCode) => _store.Change(id, e =>
        {
            var stored = EslStore.Entry.Stamp(qrCode.Copy());
            e.FindDocument(documentId).QRCodes.Add(stored);
            return stored.Id;
        });
    }

    /// <summary>The ESL service of one API URL, shared by the whole process; every call holds its lock.</summary>
    internal sealed class EslStore
    {
        private static readonly ConcurrentDictionary<string, EslStore> Stores = new ConcurrentDictionary<string, EslStore>();
        private readonly Dictionary<string, Entry> _packages = new Dictionary<string, Entry>();
        private readonly Dictionary<string, AccountMember> _members = new Dictionary<string, AccountMember>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, Tuple<string, NotificationEvent[]>> _callbacks = new Dictionary<string, Tuple<string, NotificationEvent[]>>();

        internal static EslStore For(string apiUrl) => Stores.GetOrAdd(apiUrl, _ => new EslStore());

        internal static string NewId() => Guid.NewGuid().ToString("N");

        internal T Read<T>(PackageId id, Func<Entry, T> read)
        {
            lock (_packages) return read(Find(id));
        }

        internal T Change<T>(PackageId id, Func<Entry, T> change)
        {
            lock (_packages)
            {
                var entry = Find(id);
                var result = change(entry);
                entry.Package.UpdatedDate = DateTime.UtcNow;
                return result;
            }
        }

        internal void Change(PackageId id, Action<Entry> change) => Change(id, e => { change(e); return true; });

        internal PackageId Create(DocumentPackage package, bool template)
        {
            var stored = new DocumentPackage(null, package.Name, package.Autocomplete, null, null, null)
            {
                Description = package.Description,
                SenderInfo = package.SenderInfo,
                Attributes = package.Attributes?.Copy() ?? new DocumentPackageAttributes(),
                Settings = package.Settings?.Copy(),
                EmailMessage = package.EmailMessage,
                ExpiryDate = package.ExpiryDate,
                Language = package.Language,
                Visibility = package.Visibility
            };
            if (template) stored.Attributes.Append("IsTemplate", true);
            lock (_packages) return Add(stored, package);
        }

        internal PackageId CreateFromTemplate(PackageId templateId, DocumentPackage package)
        {
            lock (_packages)
            {
                var template = Find(templateId);
                if (!template.Package.Attributes.Contents.ContainsKey("IsTemplate")) throw new InvalidOperationException($"{templateId} is not a template.");
                var stored = template.Package.Copy();
                stored.Name = package.Name;
                stored.Autocomplete = package.Autocomplete;
                stored.Description = package.Description;
                stored.SenderInfo = package.SenderInfo ?? stored.SenderInfo;
                stored.Attributes = package.Attributes?.Copy() ?? new DocumentPackageAttributes();
                stored.Attributes.Contents.Remove("IsTemplate");
                return Add(stored, package);
            }
        }

        internal void Delete(PackageId id)
        {
            lock (_packages) _packages.Remove(Find(id).Package.Id.ToString());
        }

        internal void Invite(AccountMember member)
        {
            if (string.IsNullOrWhiteSpace(member?.Email)) throw new ArgumentException("The account member has no email.");
            lock (_packages) _members[member.Email] = member.Copy();
        }

        internal void Register(string apiKey, EventNotificationConfigBuilder config)
        {
            lock (_packages) _callbacks[apiKey] = Tuple.Create(config.Url, config.Events.ToArray());
        }

        private PackageId Add(DocumentPackage package, DocumentPackage content)
        {
            if (string.IsNullOrWhiteSpace(package.SenderInfo?.Email)) throw new ArgumentException($"Package '{package.Name}' has no sender.");
            package.Id = new PackageId(NewId());
            package.Status = DocumentPackageStatus.DRAFT;
            package.Trashed = false;
            package.UpdatedDate = DateTime.UtcNow;
            var entry = new Entry { Package = package };
            entry.Fill(content);
            _packages.Add(package.Id.ToString(), entry);
            return package.Id;
        }

        private Entry Find(PackageId id)
        {
            var key = id?.ToString();
            if (key != null && _packages.TryGetValue(key, out var entry)) return entry;
            throw new KeyNotFoundException($"Package '{key}' does not exist.");
        }

        /// <summary>One stored package or template, with the statuses to restore and its session tokens.</summary>
        internal sealed class Entry
        {
            internal DocumentPackage Package;
            private readonly Stack<DocumentPackageStatus> _before = new Stack<DocumentPackageStatus>();
            private readonly Dictionary<string, string> _sessions = new Dictionary<string, string>();

            internal void Fill(DocumentPackage content)
            {
                foreach (var signer in content.Signers ?? new List<Signer>())
                {
                    if (signer.IsPlaceholderSigner()) AddPlaceholder(signer);
                    else AddSigner(signer);
                }
                foreach (var placeholder in (content.Placeholders ?? new List<Signer>()).Where(p => p.Id != null)) AddPlaceholder(placeholder);
                foreach (var document in content.Documents ?? new List<Document>()) Upload(document);
            }

            internal void Update(DocumentPackage from)
            {
                Package.Description = from.Description;
                Package.Settings = from.Settings?.Copy();
                Package.Attributes = from.Attributes?.Copy() ?? new DocumentPackageAttributes();
                Package.EmailMessage = from.EmailMessage;
                Package.ExpiryDate = from.ExpiryDate;
                Package.Language = from.Language;
            }

            internal void Send()
            {
                if (Package.Status != DocumentPackageStatus.DRAFT) throw new InvalidOperationException($"Package {Package.Id} is {Package.Status}: only a draft can be sent.");
                Package.Status = DocumentPackageStatus.SENT;
            }

            /// <summary>Archives or trashes, remembering the status to restore.</summary>
            internal void PutAway(DocumentPackageStatus status)
            {
                if (Package.Status == status) return;
                _before.Push(Package.Status);
                SetStatus(status);
            }

            internal void Restore()
            {
                if (_before.Count > 0) SetStatus(_before.Pop());
            }

            internal Signer FindSigner(string id) => Package.Signers.Concat(Package.Placeholders).FirstOrDefault(s => s.Id == id);

            internal string AddSigner(Signer signer)
            {
                var stored = signer.Copy();
                stored.IsPlaceholder = false;
                stored.Id = FreeId(signer.Id);
                Package.Signers.Add(stored);
                return stored.Id;
            }

            /// <summary>A placeholder with the same id is renamed, not added again.</summary>
            internal Signer AddPlaceholder(Signer placeholder)
            {
                var stored = placeholder.Id == null ? null : Package.Placeholders.FirstOrDefault(p => p.Id == placeholder.Id);
                if (stored != null)
                {
                    stored.PlaceholderName = placeholder.PlaceholderName;
                    return stored;
                }
                stored = placeholder.Copy();
                stored.IsPlaceholder = true;
                stored.Id = FreeId(placeholder.Id);
                Package.Placeholders.Add(stored);
                return stored;
            }

            /// <summary>Replaces the signer or placeholder with that id; a placeholder given an email signer becomes that signer.</summary>
            internal void UpdateSigner(Signer signer)
            {
                var stored = FindSigner(signer.Id) ?? throw new KeyNotFoundException($"Package {Package.Id} has no signer '{signer.Id}'.");
                var from = Package.Signers.Contains(stored) ? Package.Signers : Package.Placeholders;
                var to = signer.IsPlaceholderSigner() ? Package.Placeholders : Package.Signers;
                var index = from.IndexOf(stored);
                from.RemoveAt(index);
                to.Insert(from == to ? index : to.Count, signer.Copy());
            }

            /// <summary>Removes the signer or placeholder with that id, and the signatures bound to its email.</summary>
            internal void RemoveSigner(string id)
            {
                var stored = FindSigner(id) ?? throw new KeyNotFoundException($"Package {Package.Id} has no signer '{id}'.");
                Package.Signers.Remove(stored);
                Package.Placeholders.Remove(stored);
                if (stored.Email == null) return;
                foreach (var document in Package.Documents)
                    foreach (var signature in document.Signatures.Where(s => s.SignerEmail == stored.Email).ToList())
                        document.Signatures.Remove(signature);
            }

            internal Document FindDocument(string id) =>
                Package.Documents.FirstOrDefault(d => d.Id == id) ?? throw new KeyNotFoundException($"Package {Package.Id} has no document '{id}'.");

            /// <summary>
            /// Keeps a copy under the document's id, replacing a stored document with that id; the document and each
            /// signature and field without an id get a new one.
            /// </summary>
            internal Document Upload(Document document)
            {
                if (document.Content == null || document.Content.Length == 0) throw new ArgumentException($"Document '{document.Name}' has no content.");
                var stored = document.Copy();
                if (string.IsNullOrWhiteSpace(stored.Id)) stored.Id = NewId();
                foreach (var signature in stored.Signatures) Stamp(signature);
                foreach (var field in stored.Fields.Concat(stored.QRCodes)) Stamp(field);
                var index = Package.Documents.IndexOf(Package.Documents.FirstOrDefault(d => d.Id == stored.Id));
                if (index < 0) Package.Documents.Add(stored);
                else Package.Documents[index] = stored;
                return stored.Copy();
            }

            internal static Signature Stamp(Signature signature)
            {
                if (string.IsNullOrWhiteSpace(signature.Id?.Id)) signature.Id = new SignatureId(NewId());
                foreach (var field in signature.Fields) Stamp(field);
                return signature;
            }

            internal static Field Stamp(Field field)
            {
                if (string.IsNullOrWhiteSpace(field.Id)) field.Id = NewId();
                return field;
            }

            internal string NewToken(string session)
            {
                var token = NewId();
                _sessions[token] = session;
                return token;
            }

            /// <summary>The evidence summary: the package's current record as text.</summary>
            internal string Summary()
            {
                var p = Package;
                var text = new StringBuilder()
                    .AppendLine($"Evidence summary of package {p.Id} \"{p.Name}\"")
                    .AppendLine($"Status: {p.Status}, last changed {p.UpdatedDate:u}")
                    .AppendLine($"Sender: {p.SenderInfo.FirstName} {p.SenderInfo.LastName} <{p.SenderInfo.Email}>");
                foreach (var s in p.Signers) text.AppendLine($"Signer {s.SigningOrder}: {s.FirstName} {s.LastName} <{s.Email}> [{s.Id}]");
                foreach (var s in p.Placeholders) text.AppendLine($"Placeholder {s.SigningOrder}: {s.PlaceholderName} [{s.Id}]");
                foreach (var d in p.Documents) text.AppendLine($"Document {d.Name} [{d.Id}]: {d.Content.Length} bytes, {d.Signatures.Count} signature(s)");
                return text.ToString();
            }

            private void SetStatus(DocumentPackageStatus status)
            {
                Package.Status = status;
                Package.Trashed = status == DocumentPackageStatus.TRASHED;
            }

            private string FreeId(string id) => !string.IsNullOrWhiteSpace(id) && FindSigner(id) == null ? id : NewId();
        }
    }
}
