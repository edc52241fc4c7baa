/*
 * Registers AutoMapper maps that turn Dynamics CRM records into the connector's signer, document
 * and package records, and that copy selected fields between records of the same type. Leads,
 * contacts, system users and template signers become esl_signer rows, template documents become
 * esl_document rows, and a template fills an existing esl_package. Convention, signer label, text
 * tag, field mapping and field reference records each get a map to their own type for copying. The
 * profile keeps no state of its own: all maps are set up once in the constructor, and two of them
 * run AfterMap callbacks for the cases a plain member map cannot express.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using AutoMapper;
using Microsoft.Xrm.Sdk;

using renmeRia.Connector.Data;
using renmeRia.Connector.Extensions;

namespace renmeRia.Connector
{
    /// <summary>
    /// An AutoMapper profile that only takes effect once it is added to a mapper configuration;
    /// each map below chains IgnoreAllMembers and IgnoreAllPropertiesWithAnInaccessibleSetter
    /// before its ForMember calls.
    /// </summary>
    public class CrmEntitiesMapperProfile : Profile
    {
        /// <summary>
        /// Each CreateMap call registers one source-to-destination pair; the member list in each
        /// map sets exactly which fields that map configures.
        /// </summary>
        public CrmEntitiesMapperProfile()
        {
            // With this set, a null source collection maps to a null destination collection
            // instead of an empty one.
            AllowNullCollections = true;
            // Lets a null source value land as null on the destination member instead of a default
            // object.
            AllowNullDestinationValues = true;

            // Maps a lead to a signer. This is the only person map that sets esl_ispackageowner to
            // true. The signer type and authentication method are fixed constants converted with
            // ToOptionSetValue, not read from the lead.
            CreateMap<Lead, esl_signer>()
                .IgnoreAllMembers().IgnoreAllPropertiesWithAnInaccessibleSetter()
                .ForMember(d => d.esl_name, opt => opt.MapFrom(s => s.FullName))
                .ForMember(d => d.esl_firstname, opt => opt.MapFrom(s => s.FirstName))
                .ForMember(d => d.esl_lastname, opt => opt.MapFrom(s => s.LastName))
                .ForMember(d => d.esl_emailaddress, opt => opt.MapFrom(s => s.EMailAddress1))
                .ForMember(d => d.esl_ispackageowner, opt => opt.MapFrom(s => true))
                .ForMember(d => d.esl_signertype, opt => opt.MapFrom(s => esl_signertype.SomeoneIInvite.ToOptionSetValue()))
                .ForMember(d => d.esl_authenticationmethod, opt => opt.MapFrom(s => esl_authenticationmethod.Email.ToOptionSetValue()));

            // Maps a contact to a signer, using the same field sources and constant type and
            // authentication method as the lead map. The only difference is that the contact is
            // never marked as package owner.
            CreateMap<Contact, esl_signer>()
                .IgnoreAllMembers().IgnoreAllPropertiesWithAnInaccessibleSetter()
                .ForMember(d => d.esl_ispackageowner, opt => opt.MapFrom(s => false))
                .ForMember(d => d.esl_signertype, opt => opt.MapFrom(s => esl_signertype.SomeoneIInvite.ToOptionSetValue()))
                .ForMember(d => d.esl_authenticationmethod, opt => opt.MapFrom(s => esl_authenticationmethod.Email.ToOptionSetValue()))
                .ForMember(d => d.esl_name, opt => opt.MapFrom(s => s.FullName))
                .ForMember(d => d.esl_firstname, opt => opt.MapFrom(s => s.FirstName))
                .ForMember(d => d.esl_lastname, opt => opt.MapFrom(s => s.LastName))
                .ForMember(d => d.esl_emailaddress, opt => opt.MapFrom(s => s.EMailAddress1));

            // Maps a system user to a signer. esl_name is built from first and last name instead
            // of a full-name field, so FirstName "Ana" and LastName "Li" give "Ana Li". The e-mail
            // comes from InternalEMailAddress and is lowercased with the invariant culture.
            CreateMap<SystemUser, esl_signer>()
                .IgnoreAllMembers().IgnoreAllPropertiesWithAnInaccessibleSetter()
                .ForMember(d => d.esl_name, opt => opt.MapFrom(s => string.Format("{0} {1}", s.FirstName, s.LastName)))
                .ForMember(d => d.esl_ispackageowner, opt => opt.MapFrom(s => false))
                .ForMember(d => d.esl_signertype, opt => opt.MapFrom(s => esl_signertype.SomeoneIInvite.ToOptionSetValue()))
                .ForMember(d => d.esl_authenticationmethod, opt => opt.MapFrom(s => esl_authenticationmethod.Email.ToOptionSetValue()))
                .ForMember(d => d.esl_firstname, opt => opt.MapFrom(s => s.FirstName))
                .ForMember(d => d.esl_lastname, opt => opt.MapFrom(s => s.LastName))
                .ForMember(d => d.esl_emailaddress, opt => opt.MapFrom(s => s.InternalEMailAddress.ToLowerInvariant()));

            // Copies a template signer into a new signer. esl_signertype and
            // esl_authenticationmethod each get two ForMember calls on the same member: the value
            // comes from the template signer, and the NullSubstitute option supplies
            // SomeoneIInvite or Email when that value is null. The status fields start fresh, with
            // esl_signerstatus as an empty string and esl_signingstatus as Noactiontaken. The
            // contact, lead and user references carry over unchanged.
            CreateMap<esl_templatesigner, esl_signer>()
                .IgnoreAllMembers().IgnoreAllPropertiesWithAnInaccessibleSetter()
                .ForMember(d => d.esl_emailaddress, opt => opt.MapFrom(s => s.esl_emailaddress))
                .ForMember(d => d.esl_name, opt => opt.MapFrom(s => s.esl_name))
                .ForMember(d => d.esl_firstname, opt => opt.MapFrom(s => s.esl_firstname))
                .ForMember(d => d.esl_lastname, opt => opt.MapFrom(s => s.esl_lastname))
                .ForMember(d => d.esl_title, opt => opt.MapFrom(s => s.esl_title))
                .ForMember(d => d.esl_company, opt => opt.MapFrom(s => s.esl_company))
                .ForMember(d => d.esl_signertype, opt => opt.NullSubstitute(esl_signertype.SomeoneIInvite.ToOptionSetValue()))
                .ForMember(d => d.esl_signertype, opt => opt.MapFrom(s => s.esl_signertype))
                .ForMember(d => d.esl_authenticationmethod, opt => opt.NullSubstitute(esl_authenticationmethod.Email.ToOptionSetValue()))
                .ForMember(d => d.esl_authenticationmethod, opt => opt.MapFrom(s => s.esl_authenticationmethod))
                .ForMember(d => d.esl_signingorder, opt => opt.MapFrom(s => s.esl_signingorder))
                .ForMember(d => d.esl_message, opt => opt.MapFrom(s => s.esl_message))
                .ForMember(d => d.esl_reassign, opt => opt.MapFrom(s => s.esl_reassign))
                .ForMember(d => d.esl_answer1, opt => opt.MapFrom(s => s.esl_answer1))
                .ForMember(d => d.esl_question1, opt => opt.MapFrom(s => s.esl_question1))
                .ForMember(d => d.esl_maskanswer1, opt => opt.MapFrom(s => s.esl_maskanswer1))
                .ForMember(d => d.esl_answer2, opt => opt.MapFrom(s => s.esl_answer2))
                .ForMember(d => d.esl_question2, opt => opt.MapFrom(s => s.esl_question2))
                .ForMember(d => d.esl_maskanswer2, opt => opt.MapFrom(s => s.esl_maskanswer2))
                .ForMember(d => d.esl_deliveryoption, opt => opt.MapFrom(s => s.esl_deliveryoption))
                .ForMember(d => d.esl_placeholder, opt => opt.MapFrom(s => s.esl_placeholder))
                .ForMember(d => d.esl_smsphone, opt => opt.MapFrom(s => s.esl_smsphone))
                .ForMember(d => d.esl_autopreparewithtexttag, opt => opt.MapFrom(s => s.esl_autopreparewithtexttag))
                .ForMember(d => d.esl_signerstatus, opt => opt.MapFrom(s => string.Empty))
                .ForMember(d => d.esl_signingstatus, opt => opt.MapFrom(s => esl_signer_esl_signingstatus.Noactiontaken.ToOptionSetValue()))
                .ForMember(d => d.esl_ispackageowner, opt => opt.MapFrom(s => false))
                .ForMember(d => d.esl_contactId, opt => opt.MapFrom(s => s.esl_contactId))
                .ForMember(d => d.esl_leadId, opt => opt.MapFrom(s => s.esl_leadId))
                .ForMember(d => d.esl_userId, opt => opt.MapFrom(s => s.esl_userId))
                .AfterMap((s, d) =>
                {
                    // Clears the entity state on the mapped signer, so no EntityState value is
                    // left on it after mapping.
                    d.EntityState = null;
                })
                ;

            // Copies name, file name, description, order and the accept-only flag from a template
            // document to a document. No other document field is set by this map.
            CreateMap<esl_templatedocument, esl_document>()
                .IgnoreAllMembers().IgnoreAllPropertiesWithAnInaccessibleSetter()
                .ForMember(d => d.esl_name, opt => opt.MapFrom(s => s.esl_name))
                .ForMember(d => d.esl_filename, opt => opt.MapFrom(s => s.esl_filename))
                .ForMember(d => d.esl_description, opt => opt.MapFrom(s => s.esl_description))
                .ForMember(d => d.esl_documentorder, opt => opt.MapFrom(s => s.esl_documentorder))
                .ForMember(d => d.esl_acceptonly, opt => opt.MapFrom(s => s.esl_acceptonly));

            // Fills an existing package from a template. UseDestinationValue keeps the package's
            // own Id, and LogicalName is ignored so the package keeps its own entity name.
            // esl_autocomplete is passed through GetValueOrDefault, so a null on the template
            // becomes false on the package.
            CreateMap<esl_template, esl_package>()
                .IgnoreAllMembers().IgnoreAllPropertiesWithAnInaccessibleSetter()
                .ForMember(d => d.Id, opt => opt.UseDestinationValue())
                .ForMember(d => d.LogicalName, opt => opt.Ignore())
                .ForMember(d => d.esl_emailmessage, opt => opt.MapFrom(s => s.esl_emailmessage))
                .ForMember(d => d.esl_enforcesignerorder, opt => opt.MapFrom(s => s.esl_enforcesignerorder))
                .ForMember(d => d.esl_autocomplete, opt => opt.MapFrom(s => s.esl_autocomplete.GetValueOrDefault()))
                .ForMember(d => d.esl_inpersonsigning, opt => opt.MapFrom(s => s.esl_inpersonsigning))
                .ForMember(d => d.esl_autopreparewithtexttags, opt => opt.MapFrom(s => s.esl_autopreparewithtexttags))
                .ForMember(d => d.esl_insertdynamiccrmvalues, opt => opt.MapFrom(s => s.esl_insertdynamiccrmvalues))
                .AfterMap((s, d) =>
                {
                    // Removes every attribute whose value is null from the package, including ones
                    // it already held before mapping. ToList takes a snapshot first, so the
                    // removals do not change the collection that is being enumerated.
                    d.Attributes
                    .Where(a => a.Value == null)
                    .ToList()
                    .ForEach(e =>
                    {
                        // Removes the null-valued attribute from the package's attribute
                        // collection.
                        d.Attributes.Remove(e);
                    });

                    // The convention reference is copied only when it is present and points to a
                    // real record. A null reference or one with Guid.Empty leaves the package's
                    // current convention in place.
                    if (s.esl_conventionId != null && s.esl_conventionId.Id != Guid.Empty)
                    {
                        // Assigns the template's convention reference to the package.
                        d.esl_conventionId = s.esl_conventionId;
                    }

                    // esl_description is not in the member list above, so this is the only place
                    // it is set. The template's text is used only when the package has no
                    // description or just whitespace, so an existing description is kept.
                    if (string.IsNullOrWhiteSpace(d.esl_description))
                    {
                        // Copies the template's description onto the package.
                        d.esl_description = s.esl_description;
                    }
                })
                ;

            // Copies a convention's name and description to another convention record.
            CreateMap<esl_convention, esl_convention>()
                .IgnoreAllMembers().IgnoreAllPropertiesWithAnInaccessibleSetter()
                .ForMember(d => d.esl_name, opt => opt.MapFrom(s => s.esl_name))
                .ForMember(d => d.esl_description, opt => opt.MapFrom(s => s.esl_description));

            // Copies only the name between signer label records.
            CreateMap<esl_signerlabel, esl_signerlabel>()
                .IgnoreAllMembers().IgnoreAllPropertiesWithAnInaccessibleSetter()
                .ForMember(d => d.esl_name, opt => opt.MapFrom(s => s.esl_name));

            // Copies a text tag's definition between text tag records: its type, output type,
            // defaults, text, required flag, length limit and list. It also copies the tag's
            // position and size fields, from character index and occurrence through offsets,
            // height, width, page and radio group.
            CreateMap<esl_texttag, esl_texttag>()
                .IgnoreAllMembers().IgnoreAllPropertiesWithAnInaccessibleSetter()
                .ForMember(d => d.esl_name, opt => opt.MapFrom(s => s.esl_name))
                .ForMember(d => d.esl_type, opt => opt.MapFrom(s => s.esl_type))
                .ForMember(d => d.esl_outputtype, opt => opt.MapFrom(s => s.esl_outputtype))
                .ForMember(d => d.esl_defaultvalue, opt => opt.MapFrom(s => s.esl_defaultvalue))
                .ForMember(d => d.esl_defaultvaluecb, opt => opt.MapFrom(s => s.esl_defaultvaluecb))
                .ForMember(d => d.esl_defaultvalueml, opt => opt.MapFrom(s => s.esl_defaultvalueml))
                .ForMember(d => d.esl_text, opt => opt.MapFrom(s => s.esl_text))
                .ForMember(d => d.esl_required, opt => opt.MapFrom(s => s.esl_required))
                .ForMember(d => d.esl_maximumlength, opt => opt.MapFrom(s => s.esl_maximumlength))
                .ForMember(d => d.esl_list, opt => opt.MapFrom(s => s.esl_list))
                .ForMember(d => d.esl_characterindex, opt => opt.MapFrom(s => s.esl_characterindex))
                .ForMember(d => d.esl_occurrence, opt => opt.MapFrom(s => s.esl_occurrence))
                .ForMember(d => d.esl_topoffset, opt => opt.MapFrom(s => s.esl_topoffset))
                .ForMember(d => d.esl_leftoffset, opt => opt.MapFrom(s => s.esl_leftoffset))
                .ForMember(d => d.esl_height, opt => opt.MapFrom(s => s.esl_height))
                .ForMember(d => d.esl_width, opt => opt.MapFrom(s => s.esl_width))
                .ForMember(d => d.esl_page, opt => opt.MapFrom(s => s.esl_page))
                .ForMember(d => d.esl_radiogroup, opt => opt.MapFrom(s => s.esl_radiogroup));

            // Copies a field mapping's name, enabled flag, field name, default insert value and
            // mapping type to another field mapping.
            CreateMap<esl_fieldmapping, esl_fieldmapping>()
                .IgnoreAllMembers().IgnoreAllPropertiesWithAnInaccessibleSetter()
                .ForMember(d => d.esl_name, opt => opt.MapFrom(s => s.esl_name))
                .ForMember(d => d.esl_enabled, opt => opt.MapFrom(s => s.esl_enabled))
                .ForMember(d => d.esl_fieldname, opt => opt.MapFrom(s => s.esl_fieldname))
                .ForMember(d => d.esl_defaultinsertvalue, opt => opt.MapFrom(s => s.esl_defaultinsertvalue))
                .ForMember(d => d.esl_mappingtype, opt => opt.MapFrom(s => s.esl_mappingtype));

            // Copies a field reference's field name, schema path, CRM field type and related
            // object type to another field reference. It also copies the insert and write-back
            // flags, including the two write-back options for not overwriting existing values and
            // not writing empty ones.
            CreateMap<esl_fieldreference, esl_fieldreference>()
                .IgnoreAllMembers().IgnoreAllPropertiesWithAnInaccessibleSetter()
                .ForMember(d => d.esl_fieldname, opt => opt.MapFrom(s => s.esl_fieldname))
                .ForMember(d => d.esl_defaultinsertvalue, opt => opt.MapFrom(s => s.esl_defaultinsertvalue))
                .ForMember(d => d.esl_dynamicscrmfieldtype, opt => opt.MapFrom(s => s.esl_dynamicscrmfieldtype))
                .ForMember(d => d.esl_enabled, opt => opt.MapFrom(s => s.esl_enabled))
                .ForMember(d => d.esl_fieldschemapath, opt => opt.MapFrom(s => s.esl_fieldschemapath))
                .ForMember(d => d.esl_insert, opt => opt.MapFrom(s => s.esl_insert))
                .ForMember(d => d.esl_mappingtype, opt => opt.MapFrom(s => s.esl_mappingtype))
                .ForMember(d => d.esl_relatedobjecttype, opt => opt.MapFrom(s => s.esl_relatedobjecttype))
                .ForMember(d => d.esl_writeback, opt => opt.MapFrom(s => s.esl_writeback))
                .ForMember(d => d.esl_writebackdoesnotoverwriteexisting, opt => opt.MapFrom(s => s.esl_writebackdoesnotoverwriteexisting))
                .ForMember(d => d.esl_writebackdoesnotwriteempty, opt => opt.MapFrom(s => s.esl_writebackdoesnotwriteempty));
        }
    }
}
