/*
 * Compares and merges documents from the imported SDK. The IsDifferentThan overloads walk a
 * document's signatures and fields and match counterparts in the other document by name. Fields
 * are compared by value, binding, style name and geometry. The Add methods copy only unnamed
 * items, which are treated as new. RemoveConventionBasedTags strips fields, signatures and QR
 * codes whose ids parse as GUIDs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralnevio.ESL.SDK;

namespace renmeRia.Connector.Connector
{
	internal static class DocumentExtensions
	{
		internal static bool HasSameSignatures(this Document current, Document other)
		{
			return !current.IsDifferentThan(other);
		}

		internal static bool IsDifferentThan(this Document current, Document other)
		{
			// Only the items of current are checked, so signatures or fields that exist only in
			// other do not count as a difference.
			foreach (var currentSignature in current.Signatures)
			{
				var otherSignature = other.Signatures.FirstOrDefault(s => s.Name == currentSignature.Name);
				if (currentSignature.IsDifferentThan(otherSignature))
				{
					return true;
				}
			}

			foreach (var currentField in current.Fields)
			{
				var otherField = other.Fields.FirstOrDefault(f => f.Name == currentField.Name);
				if (currentField.IsDifferentThan(otherField))
				{
					return true;
				}
			}

			return false;
		}

		internal static bool IsDifferentThan(this Signature current, Signature other)
		{
			if (other == null)
			{
				return true;
			}
			
			foreach (var currentField in current.Fields)
			{
				var otherField = other.Fields.FirstOrDefault(f => f.Name == currentField.Name);
				if (currentField.IsDifferentThan(otherField))
				{
					return true;
				}
			}

			return false;
		}

		internal static bool IsDifferentThan(this Field current, Field other)
		{
			if (other == null)
			{
				return true;
			}

			if (current.Value != other.Value)
			{
				return true;
			}

			if (current.Binding != other.Binding)
			{
				return true;
			}

			if (current.Style.GetName() != other.Style.GetName())
			{
				return true;
			}

			// Dimensions and positions count as equal when they differ by no more than 0.00001.
			if (Math.Abs(current.Height - other.Height) > 0.00001d)
			{
				return true;
			}

			if (Math.Abs(current.Width - other.Width) > 0.00001d)
			{
				return true;
			}

			if (Math.Abs(current.X - other.X) > 0.00001d)
			{
				return true;
			}

			if (Math.Abs(current.Y - other.Y) > 0.00001d)
			{
				return true;
			}

			if (Math.Abs(current.Y - other.Y) > 0.00001d)
			{
				return true;
			}

			return false;
		}

		internal static void AddMissingFields(this Document current, IEnumerable<Field> fields)
		{
			// check if new fields
			if (fields.All(f => f.Name != null))
				return;

			// Fields without a name are taken as new. The early return above skips the call when
			// every field is named.
			var newFields = fields.Where(f => f.Name == null).ToList();

			current.AddFields(newFields);
		}

		internal static void AddMissingSignatures(this Document current, IEnumerable<Signature> signatures)
		{
			// check if new Signatures
			if (signatures.All(s => s.Name != null))
				return;

			var newSignatures = signatures.Where(s => s.Name == null).ToList();

			current.AddSignatures(newSignatures);
		}

		internal static void AddMissingQr(this Document current, IEnumerable<Field> qrcodes)
		{
			// Unlike the two methods above there is no early return, so AddQRCodes is called even
			// with an empty list.
			var newQrCodes = qrcodes.Where(f => f.Name == null).ToList();

			current.AddQRCodes(newQrCodes);
		}

		/// <summary>
		/// Iterates over copies, so matching items can be removed from the live collections, and
		/// treats null collections as empty. A signature with a GUID id is removed whole; otherwise
		/// only its fields with GUID ids are removed.
		/// </summary>
		internal static void RemoveConventionBasedTags(this Document current)
		{
			(current.Fields ?? new List<Field>()).ToList().ForEach(f =>
			{
				if (IsGuid(f.Id))
				{
					current.Fields.Remove(f);
				}
			});

			(current.Signatures ?? new List<Signature>()).ToList().ForEach(s =>
			{
				if (IsGuid(s.Id.Id))
				{
					current.Signatures.Remove(s);
				}
				else
				{
					(s.Fields ?? new List<Field>()).ToList().ForEach(f =>
					{
						if (IsGuid(f.Id))
						{
							s.Fields.Remove(f);
						}
					});
				}
			});

			(current.QRCodes ?? new List<Field>()).ToList().ForEach(f =>
			{
				if (IsGuid(f.Id))
				{
					current.QRCodes.Remove(f);
				}
			});
		}

		private static bool IsGuid(string input) {
			Guid output;
			// Any format that Guid.TryParse accepts counts as a GUID; null or other text gives
			// false.
			return Guid.TryParse(input, out output);
		}

	}
}
