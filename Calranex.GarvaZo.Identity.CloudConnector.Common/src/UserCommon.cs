/*
 * Plain data classes that Newtonsoft.Json maps to and from a user record whose attribute names
 * follow the SCIM user schema. With no attributes on them, the JSON keys are the property names as
 * written.
 */
using System;
using System.Web.Services;
using System.Collections.Generic;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;
using Newtonsoft.Json;

namespace Calranex.GarvaZo.Identity.CloudConnector.Common
{
    #region User
    // The JSON representation of User
    public class Email
    {
        /// <summary>
        /// If the key is missing from the JSON, a Boolean stays false rather than null.
        /// </summary>
        public Boolean primary { get; set; }

        public string type { get; set; }

        public string value { get; set; }
    }

    public class Name
    {
        public string givenName { get; set; }

        public string familyName { get; set; }
    }

    public class PhoneNumber
    {
        public string type { get; set; }

        public string value { get; set; }
    }

    /// <summary>
    /// Country, region and the other fields are free strings, and no format is checked here.
    /// </summary>
    public class Address
    {
        public string type { get; set; }

        public string streetAddress { get; set; }

        public string locality { get; set; }

        public string region { get; set; }

        public string postalCode { get; set; }

        public string country { get; set; }
    }

    public class Photo
    {
        public string type { get; set; }

        public string value { get; set; }
    }

    public class Meta
    {
        public string version { get; set; }

        public string location { get; set; }

        public string organizationID { get; set; }
    }

    public class Im
    {
        public string type { get; set; }

        public string value { get; set; }

        public bool primary { get; set; }
    }

    /// <summary>
    /// Collection and object properties have no initializers, so any absent key leaves them null,
    /// and callers must check before iterating.
    /// </summary>
    public class User
    {
        public List<string> schemas { get; set; }

        public string userName { get; set; }

        public List<Email> emails { get; set; }

        /// <summary>
        /// A null Name is written as a null value unless the serializer settings ignore nulls.
        /// </summary>
        public Name name { get; set; }

        public List<PhoneNumber> phoneNumbers { get; set; }

        public List<Address> addresses { get; set; }

        public List<string> entitlements { get; set; }

        public string title { get; set; }

        public List<Photo> photos { get; set; }

        public string id { get; set; }

        public Meta meta { get; set; }

        public string department { get; set; }

        public List<Im> ims { get; set; }

        public string displayName { get; set; }

        /// <summary>
        /// Because it is not nullable, a record with no active key reads as inactive, and
        /// serialization always writes a value.
        /// </summary>
        public Boolean active { get; set; }
    }

    //JSON representation of User
    #endregion
}
