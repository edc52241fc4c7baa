/*
 * Turns one text tag record into an SDK Field or Signature for the signer identified by the email.
 * The constructor reads the tag's output type and creates either a signature builder or a field
 * builder, and sets the data value. As a result, GetField works only for field, autofill and QR
 * code output types, and GetSignature works only for signature types. The tag's placement type
 * then decides how position is applied: by form field name, by fixed page and coordinates, or by a
 * text anchor.
 */
using System;
using renmeRia.Connector.Extensions;
using Ralnevio.ESL.SDK;
using Ralnevio.ESL.SDK.Builder;

namespace renmeRia.Connector.Data.TextTags
{
    public class TexTagBuilder
    {
        private readonly esl_texttag _tag;
        private readonly string _email;
        /// <summary>
        /// By default a required rule is added only for required tags, and a tag that is not
        /// required gets no validator at all. The drop-list case replaces this delegate with one
        /// that also adds options.
        /// </summary>
        protected Action<FieldBuilder, FieldValidatorBuilder, esl_texttag> AddValidation = (b, val, t) =>
        {
            if (t.esl_required == true)
            {
                val.Required();
                b.WithValidation(val);
            }
        };

        public TexTagBuilder(esl_texttag tag, string email)
        {
            _tag = tag;
            _email = email;
            // A null tag value becomes empty, and the checkbox and radio cases overwrite it below.
            DataValue = _tag.Value ?? string.Empty;
            // DataValue, Builder and SigBuilder are fixed here once, at construction. An
            // unsupported output type throws before the object exists.
            SetFieldBuilder(_tag.esl_outputtype.ToEnum<esl_texttag_esl_outputtype>());
        }

        public string DataValue { get; private set; }
        protected FieldBuilder Builder { get; private set; }
        protected SignatureBuilder SigBuilder { get; private set; }

        /// <summary>
        /// Maps the output type to a category name. The four signature types give 'Signature', the
        /// four autofill types give 'Autofill', the six input types give 'Field', and the QR code
        /// gives its enum name.
        /// </summary>
        public string GetTextBlockType()
        {
            var esl_outputtype = _tag.esl_outputtype.ToEnum<esl_texttag_esl_outputtype>();
            switch (esl_outputtype)
            {
                case esl_texttag_esl_outputtype.SignatureFullName:
                case esl_texttag_esl_outputtype.SignatureInitials:
                case esl_texttag_esl_outputtype.SignatureCapture:
                case esl_texttag_esl_outputtype.SignatureMobileCapture:
                    return nameof(Signature);

                case esl_texttag_esl_outputtype.AutofillSignedDate:
                case esl_texttag_esl_outputtype.AutofillSignerName:
                case esl_texttag_esl_outputtype.AutofillSignerTitle:
                case esl_texttag_esl_outputtype.AutofillSignerCompany:
                    return "Autofill";

                case esl_texttag_esl_outputtype.InputLabel:
                case esl_texttag_esl_outputtype.InputTextField:
                case esl_texttag_esl_outputtype.InputTextArea:
                case esl_texttag_esl_outputtype.InputCheckbox:
                case esl_texttag_esl_outputtype.InputRadio:
                case esl_texttag_esl_outputtype.InputList:
                    return nameof(Field);

                case esl_texttag_esl_outputtype.QRCode:
                    return esl_texttag_esl_outputtype.QRCode.ToString();

                default:
                    throw new ArgumentOutOfRangeException(nameof(_tag.esl_type), _tag.esl_type, null);
            }
        }

        /// <summary>
        /// Relies on the field builder created in the constructor, so the tag needs a non-signature
        /// output type. For signature types Builder stays null.
        /// </summary>
        public Field GetField()
        {
            var value = DataValue;
            // esl_type must be set on the tag before this is called.
            var esl_type = (esl_texttagtype) _tag.esl_type.Value;

            FieldBuilder field;
            switch (esl_type)
            {
                // A PDF form field is matched by name only, so no page, position or size is
                // applied.
                case esl_texttagtype.PDFFormField:
                    field = Builder
                        .WithName(_tag.esl_name)
                        .WithValue(value);
                    break;

                case esl_texttagtype.StaticPosition:
                    // Stored page numbers start at 1 while the builder's page index starts at 0.
                    // Page 3 becomes 2, and a page of 0 or a missing page stays 0.
                    var _page = _tag.esl_page.GetValueOrDefault();
                    if (_page > 0) _page--;
                    field = Builder
                        .WithName(_tag.esl_name)
                        .OnPage(_page)
                        .AtPosition(_tag.esl_leftoffset.GetValueOrDefault(), _tag.esl_topoffset.GetValueOrDefault())
                        .WithSize(Convert.ToDouble(_tag.esl_width), Convert.ToDouble(_tag.esl_height))
                        .WithValue(value);
                    break;

                // Any other placement type anchors the field to esl_text, using the tag's
                // character index, occurrence, offsets and size. Missing numbers default to 0, and
                // a missing width or height converts to 0.
                default:
                    field = Builder
                        .WithName(_tag.esl_name)
                        .AtPosition(_tag.esl_leftoffset.GetValueOrDefault(), _tag.esl_topoffset.GetValueOrDefault())
                        .WithSize(Convert.ToDouble(_tag.esl_width), Convert.ToDouble(_tag.esl_height))
                        .WithValue(value)
                        .WithPositionExtracted()
                        .WithPositionAnchor(TextAnchorBuilder.NewTextAnchor(_tag.esl_text)
                            .WithCharacter(_tag.esl_characterindex.GetValueOrDefault())
                            .WithOccurrence(_tag.esl_occurrence.GetValueOrDefault())
                            .WithOffset(_tag.esl_leftoffset.GetValueOrDefault(), _tag.esl_topoffset.GetValueOrDefault())
                            .WithSize(_tag.esl_width.GetValueOrDefault(), _tag.esl_height.GetValueOrDefault())
                            .AtPosition(TextAnchorPosition.TOPLEFT)
                            .Build()
                        );
                    break;
            }
            // Validation is added after placement, so it applies to every placement type, and a
            // new basic validator is built for each call.
            AddValidation?.Invoke(field, FieldValidatorBuilder.Basic(), _tag);
            return field.Build();
        }

        /// <summary>
        /// Relies on the signature builder created in the constructor, so the tag's output type
        /// must be a signature type. Placement types not listed below leave the builder with only
        /// what the constructor set.
        /// </summary>
        public Signature GetSignature()
        {
            var esl_type = (esl_texttagtype) _tag.esl_type.Value;
            switch (esl_type)
            {
                case esl_texttagtype.PDFFormField:
                    SigBuilder
                        .WithName(_tag.esl_name);
                    break;

                case esl_texttagtype.StaticPosition:
                    // Uses the same page conversion as GetField, from a 1-based stored page to a
                    // 0-based index.
                    var _page = _tag.esl_page.GetValueOrDefault();
                    if (_page > 0) _page--;
                    SigBuilder
                        .WithName(_tag.esl_name)
                        .OnPage(_page)
                        .AtPosition(_tag.esl_leftoffset.GetValueOrDefault(), _tag.esl_topoffset.GetValueOrDefault())
                        .WithSize(Convert.ToDouble(_tag.esl_width), Convert.ToDouble(_tag.esl_height))
                        .Build();
                    break;

                // The signature is anchored to esl_text in the same way as the anchored field in
                // GetField, with missing numbers treated as 0.
                case esl_texttagtype.TextAnchor:
                    SigBuilder
                        .WithName(_tag.esl_name)
                        .WithPositionExtracted()
                        .WithSize(Convert.ToDouble(_tag.esl_width), Convert.ToDouble(_tag.esl_height))
                        .WithPositionExtracted()
                        .WithPositionAnchor(TextAnchorBuilder.NewTextAnchor(_tag.esl_text)
                            .WithCharacter(_tag.esl_characterindex.GetValueOrDefault())
                            .WithOccurrence(_tag.esl_occurrence.GetValueOrDefault())
                            .WithOffset(_tag.esl_leftoffset.GetValueOrDefault(), _tag.esl_topoffset.GetValueOrDefault())
                            .WithSize(_tag.esl_width.GetValueOrDefault(), _tag.esl_height.GetValueOrDefault())
                            .AtPosition(TextAnchorPosition.TOPLEFT)
                            .Build()
                        );
                    break;

            }
            return SigBuilder.Build();
        }

        /// <summary>
        /// Signature output types fill SigBuilder for the email, and every other supported type
        /// fills Builder, so exactly one of the two is set once this returns.
        /// </summary>
        private void SetFieldBuilder(esl_texttag_esl_outputtype t)
        {
            switch (t)
            {
                case esl_texttag_esl_outputtype.SignatureFullName:
                    SigBuilder = SignatureBuilder.SignatureFor(_email);
                    break;

                case esl_texttag_esl_outputtype.SignatureInitials:
                    SigBuilder = SignatureBuilder.InitialsFor(_email);
                    break;

                case esl_texttag_esl_outputtype.SignatureCapture:
                    SigBuilder = SignatureBuilder.CaptureFor(_email);
                    break;

                case esl_texttag_esl_outputtype.SignatureMobileCapture:
                    SigBuilder = SignatureBuilder.MobileCaptureFor(_email);
                    break;

                case esl_texttag_esl_outputtype.AutofillSignerName:
                    Builder = FieldBuilder.SignerName();
                    break;

                case esl_texttag_esl_outputtype.AutofillSignedDate:
                    Builder = FieldBuilder.SignatureDate();
                    break;

                case esl_texttag_esl_outputtype.AutofillSignerCompany:
                    Builder = FieldBuilder.SignerCompany();
                    break;

                case esl_texttag_esl_outputtype.QRCode:
                    Builder = FieldBuilder.QRCode();
                    break;

                case esl_texttag_esl_outputtype.InputLabel:
                    Builder = FieldBuilder.Label();
                    break;

                case esl_texttag_esl_outputtype.AutofillSignerTitle:
                    Builder = FieldBuilder.SignerTitle();
                    break;

                case esl_texttag_esl_outputtype.InputTextArea:
                    Builder = FieldBuilder.TextArea();
                    break;

                case esl_texttag_esl_outputtype.InputCheckbox:
                    // Without a default value the box starts unchecked.
                    DataValue = _tag.esl_defaultvaluecb == true ? FieldBuilder.SELECTED_VALUE : "";
                    Builder = FieldBuilder.CheckBox();
                    break;

                case esl_texttag_esl_outputtype.InputList:
                    // Drop lists swap in a validator that adds one option per line of esl_list.
                    // For 'Red\nBlue' the options are 'Red' and 'Blue'. Splitting an empty or
                    // missing list still yields one empty option, so the loop always runs and
                    // validation is always attached for a drop list.
                    AddValidation = (b, val, tag) =>
                    {
                        var required = false;
                        if (tag.esl_required == true)
                        {
                            required = true;
                            val.Required();
                        }
                        foreach (var option in (tag.esl_list ?? string.Empty).Split('\n'))
                        {
                            required = true;
                            val.WithOption(option);
                        }
                        if (required) b.WithValidation(val);
                    };
                    Builder = FieldBuilder.DropList();
                    break;

                case esl_texttag_esl_outputtype.InputTextField:
                    Builder = FieldBuilder.TextField();
                    break;

                case esl_texttag_esl_outputtype.InputRadio:
                    // Radio buttons use the same selected-or-empty value as checkboxes. When
                    // esl_radiogroup is empty they fall back to one fixed group name, so all
                    // ungrouped radios share that group.
                    DataValue = _tag.esl_defaultvaluecb == true ? FieldBuilder.SELECTED_VALUE : "";
                    Builder = FieldBuilder.RadioButton(!string.IsNullOrEmpty(_tag.esl_radiogroup) ? _tag.esl_radiogroup : "NewRadioDroup");
                    break;

                default:
                    throw new ArgumentOutOfRangeException(nameof(t), t, null);
            }
        }
    }
}
