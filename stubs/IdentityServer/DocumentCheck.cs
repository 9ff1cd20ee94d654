// Stand-in for the document issuers' checks (passport office, driver licence registries, Medicare, births registries,
// immigration): the kinds of identity document the app submits, the details it sends for each (013 Poi/* and Linking/*
// request models, in one class) and the check the server makes: the details are complete and well formed, the consent is
// given and the name and date of birth are the identity's.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace IdentityServer
{
    /// <summary>A kind of document: the collection of the process it is submitted to (LinkTemplates in 004).</summary>
    public class DocumentKind
    {
        public static readonly DocumentKind Passport = new DocumentKind("passportDocuments", "passport", null);
        public static readonly DocumentKind DriverLicence = new DocumentKind("driverLicenceDocuments", "driver licence", null);
        public static readonly DocumentKind Medicare = new DocumentKind("medicareDocuments", "Medicare card", null);
        public static readonly DocumentKind BirthCertificate = new DocumentKind("birthCertificateDocuments", "birth certificate", null);
        public static readonly DocumentKind Visa = new DocumentKind("visaDocuments", "visa", "AustralianVisa");
        public static readonly DocumentKind ImmiCard = new DocumentKind("immigrationCardDocuments", "ImmiCard", "ImmiCard");
        public static readonly DocumentKind Citizenship = new DocumentKind("citizenshipCertificateDocuments", "citizenship certificate", "CitizenshipCertificate");
        public static readonly DocumentKind MarriageCertificate = new DocumentKind("marriageCertificateDocuments", "marriage certificate", "MarriageCertificate", true);
        public static readonly DocumentKind ChangeOfNameCertificate = new DocumentKind("changeOfNameCertificateDocuments", "change of name certificate", "ChangeOfName", true);

        public static readonly IReadOnlyList<DocumentKind> All = new[]
        {
            Passport, DriverLicence, Medicare, BirthCertificate, Visa, ImmiCard, Citizenship, MarriageCertificate, ChangeOfNameCertificate
        };

        private DocumentKind(string collection, string title, string capability, bool linksNames = false)
        {
            Collection = collection;
            Title = title;
            Capability = capability;
            LinksNames = linksNames;
        }

        public string Collection { get; }

        public string Title { get; }

        /// <summary>The capability of the configuration that must be on for the app to take it, or null.</summary>
        public string Capability { get; }

        /// <summary>Whether it links two names within a linking process (marriage, change of name) rather than prove one.</summary>
        public bool LinksNames { get; }
    }

    /// <summary>A date as the API sends it (013 DateModel).</summary>
    public class DateBody
    {
        public int Date { get; set; }

        public int Month { get; set; }

        public int Year { get; set; }

        public DateTime? ToDate()
        {
            try
            {
                return new DateTime(Year, Month, Date);
            }
            catch (ArgumentOutOfRangeException)
            {
                return null;
            }
        }

        public static DateBody From(DateTime? date)
        {
            return date == null ? null : new DateBody { Date = date.Value.Day, Month = date.Value.Month, Year = date.Value.Year };
        }
    }

    /// <summary>The details of any kind of document (the union of 013's document request models).</summary>
    public class DocumentRequest
    {
        public string GivenName { get; set; }

        public string GivenNames { get; set; }

        public string MiddleName { get; set; }

        public string FamilyName { get; set; }

        public string GivenNames2 { get; set; }

        public string FamilyName2 { get; set; }

        public DateBody DateOfBirth { get; set; }

        public string Gender { get; set; }

        public string PassportNumber { get; set; }

        public string DocumentNumber { get; set; }

        public string State { get; set; }

        public string FullName1 { get; set; }

        public string FullName2 { get; set; }

        public string FullName3 { get; set; }

        public string FullName4 { get; set; }

        public string MedicareCardNumber { get; set; }

        public string CardExpiry { get; set; }

        public string CardType { get; set; }

        public int IndividualReferencenumber { get; set; }

        public string RegistrationNumber { get; set; }

        public DateBody RegistrationDate { get; set; }

        public string ImmiCardNumber { get; set; }

        public DateBody AcquisitionDate { get; set; }

        public string StockNumber { get; set; }

        public DateBody MarriageDate { get; set; }

        public int PersonOnCertificate { get; set; }

        public bool ConsentProvided { get; set; }
    }

    public static class DocumentCheck
    {
        public enum Result
        {
            Verified,
            /// <summary>The given name and date of birth are the identity's, the family name another: a name to link.</summary>
            NameChanged,
            Failed
        }

        public class Outcome
        {
            public Result Result { get; set; }

            /// <summary>Why it failed, for the server's output and the task's message.</summary>
            public string Reason { get; set; }

            /// <summary>The name on the document.</summary>
            public string GivenNames { get; set; }

            public string FamilyName { get; set; }
        }

        private static readonly string[] States = { "ACT", "NSW", "NT", "QLD", "SA", "TAS", "VIC", "WA" };

        /// <summary>Checks an identity document against the identity (names and date of birth of its personal details).</summary>
        public static Outcome Check(DocumentKind kind, DocumentRequest details, Identity identity)
        {
            var missing = MissingDetail(kind, details);
            if (missing != null)
            {
                return Failed(missing);
            }

            var name = NameOn(kind, details);
            if (details.DateOfBirth?.ToDate() != identity.DateOfBirth)
            {
                return Failed("the date of birth is not the identity's");
            }

            var givenMatches = FirstName(name.Given) == FirstName(identity.FirstName);
            var familyMatches = Normalise(name.Family) == Normalise(identity.LastName);
            if (givenMatches && familyMatches)
            {
                return new Outcome { Result = Result.Verified, GivenNames = name.Given, FamilyName = name.Family };
            }

            if (givenMatches && kind != DocumentKind.Medicare)
            {
                return new Outcome { Result = Result.NameChanged, GivenNames = name.Given, FamilyName = name.Family };
            }

            return Failed("the name is not the identity's");
        }

        /// <summary>
        /// Checks a marriage or change-of-name certificate within a linking process: complete, and naming the person (the
        /// identity's given name) with both the identity's family name and the family name on the document to link.
        /// </summary>
        public static Outcome CheckLinking(DocumentKind kind, DocumentRequest details, Identity identity, LinkingProcess linking)
        {
            var missing = MissingDetail(kind, details);
            if (missing != null)
            {
                return Failed(missing);
            }

            var given = new[] { FirstName(details.GivenNames), FirstName(details.GivenNames2) };
            var families = new[] { Normalise(details.FamilyName), Normalise(details.FamilyName2) };
            if (!given.Contains(FirstName(identity.FirstName)))
            {
                return Failed("the certificate does not name the person");
            }

            if (!families.Contains(Normalise(identity.LastName)) || !families.Contains(Normalise(linking.ProposedFamilyName)))
            {
                return Failed("the certificate does not link the two names");
            }

            return new Outcome { Result = Result.Verified, GivenNames = details.GivenNames, FamilyName = details.FamilyName };
        }

        /// <summary>What is missing or malformed in the details of the kind, or null when they are complete.</summary>
        private static string MissingDetail(DocumentKind kind, DocumentRequest d)
        {
            if (!d.ConsentProvided)
            {
                return "the consent to check the document was not given";
            }

            if (kind == DocumentKind.Passport)
            {
                return Require(d.GivenName, "given name") ?? Require(d.FamilyName, "family name") ?? RequireDate(d.DateOfBirth, "date of birth")
                    ?? Match(d.PassportNumber, @"^[A-Za-z]{1,2}\d{7}$", "passport number")
                    ?? Match(d.Gender, "^[MFX]$", "sex");
            }

            if (kind == DocumentKind.DriverLicence)
            {
                return Require(d.GivenNames, "given names") ?? Require(d.FamilyName, "family name") ?? RequireDate(d.DateOfBirth, "date of birth")
                    ?? Match(d.DocumentNumber, "^[A-Za-z0-9]{4,10}$", "licence number") ?? RequireState(d.State);
            }

            if (kind == DocumentKind.Medicare)
            {
                return Require(d.FullName1, "name on the card") ?? RequireDate(d.DateOfBirth, "date of birth")
                    ?? Match(d.MedicareCardNumber?.Replace(" ", ""), @"^\d{10}$", "card number")
                    ?? (d.IndividualReferencenumber < 1 || d.IndividualReferencenumber > 9 ? "the individual reference number is not 1 to 9" : null)
                    ?? Match(d.CardType, "^[GBY]$", "card colour")
                    ?? Require(d.CardExpiry, "expiry date");
            }

            if (kind == DocumentKind.BirthCertificate)
            {
                return Require(d.GivenNames, "given names") ?? Require(d.FamilyName, "family name") ?? RequireDate(d.DateOfBirth, "date of birth")
                    ?? RequireState(d.State) ?? Match(d.RegistrationNumber, "^[A-Za-z0-9/-]{1,20}$", "registration number")
                    ?? (new[] { "QLD", "TAS" }.Contains(d.State?.ToUpperInvariant()) ? RequireDate(d.RegistrationDate, "registration date") : null);
            }

            if (kind == DocumentKind.Visa)
            {
                return Require(d.GivenNames, "given names") ?? Require(d.FamilyName, "family name") ?? RequireDate(d.DateOfBirth, "date of birth")
                    ?? Match(d.PassportNumber, "^[A-Za-z0-9]{5,14}$", "passport number");
            }

            if (kind == DocumentKind.ImmiCard)
            {
                return Require(d.GivenNames, "given names") ?? Require(d.FamilyName, "family name") ?? RequireDate(d.DateOfBirth, "date of birth")
                    ?? Match(d.ImmiCardNumber, @"^[A-Za-z]{3}\d{6}$", "ImmiCard number");
            }

            if (kind == DocumentKind.Citizenship)
            {
                return Require(d.GivenNames, "given names") ?? Require(d.FamilyName, "family name") ?? RequireDate(d.DateOfBirth, "date of birth")
                    ?? RequireDate(d.AcquisitionDate, "acquisition date") ?? Match(d.StockNumber, "^[A-Za-z0-9]{5,12}$", "stock number");
            }

            // the linking certificates: two names, where and when registered
            return Require(d.GivenNames, "given names") ?? Require(d.FamilyName, "family name")
                ?? Require(d.GivenNames2, "second given names") ?? Require(d.FamilyName2, "second family name")
                ?? RequireState(d.State) ?? Match(d.RegistrationNumber, "^[A-Za-z0-9/-]{1,20}$", "registration number");
        }

        /// <summary>The name the document gives (for a Medicare card: the line whose last word is a family name).</summary>
        private static (string Given, string Family) NameOn(DocumentKind kind, DocumentRequest d)
        {
            if (kind == DocumentKind.Passport)
            {
                return (d.GivenName, d.FamilyName);
            }

            if (kind == DocumentKind.Medicare)
            {
                var words = (d.FullName1 ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries);
                return (words.FirstOrDefault(), words.Length > 1 ? words.Last() : null);
            }

            return (d.GivenNames, d.FamilyName);
        }

        /// <summary>The first of the given names, as compared: upper case.</summary>
        private static string FirstName(string givenNames)
        {
            return Normalise(givenNames)?.Split(' ').FirstOrDefault();
        }

        private static string Normalise(string name)
        {
            return string.IsNullOrWhiteSpace(name) ? null : Regex.Replace(name.Trim(), @"\s+", " ").ToUpperInvariant();
        }

        private static string Require(string value, string what)
        {
            return string.IsNullOrWhiteSpace(value) ? "the " + what + " is missing" : null;
        }

        private static string RequireDate(DateBody value, string what)
        {
            return value?.ToDate() == null ? "the " + what + " is missing" : null;
        }

        private static string RequireState(string state)
        {
            return States.Contains((state ?? "").ToUpperInvariant()) ? null : "the state is not an Australian state or territory";
        }

        private static string Match(string value, string pattern, string what)
        {
            return Require(value, what) ?? (Regex.IsMatch(value.Trim(), pattern) ? null : "the " + what + " is not well formed");
        }

        private static Outcome Failed(string reason)
        {
            return new Outcome { Result = Result.Failed, Reason = reason };
        }
    }
}
