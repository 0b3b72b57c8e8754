/*
 * Checks the model and helper types without a server. AddressLabelTests shows how each label
 * property upper-cases and lays out one contact by country. ModelRuleTests covers derived values
 * and defaults: print speed, carrier flags, delivery type text, the id/enum pairing and enums
 * written as names in JSON. EncryptionTests checks round trips and that the key decides which
 * cipher comes out.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using PRINETOR.Freight.Common;
using PRINETOR.Freight.Model;
using PRINETOR.Freight.Model.Printing;
using PRINETOR.Print.Model;
using Xunit;

namespace PrintAgent.Tests
{
    public class AddressLabelTests
    {
        /// <summary>
        /// The label properties end every line, the last included, with Environment.NewLine.
        /// ReturnAddressFormat instead uses "\n" with no trailing break, so it is compared with a
        /// literal.
        /// </summary>
        private static string Lines(params string[] lines) => string.Join(Environment.NewLine, lines) + Environment.NewLine;

        /// <summary>
        /// Every test uses the same name, contact and street. Only the suburb, city, postcode and
        /// country change.
        /// </summary>
        private static Contact Contact(string suburb, string city, string postCode, string countryCode, string countryName) => new Contact
        {
            Name = "Harbour Supplies",
            ContactPerson = "Jo Bloggs",
            PhoneNumber = "021 555",
            Address = new Address { StreetAddress = "12 Queen St", Suburb = suburb, City = city, PostCode = postCode, CountryCode = countryCode, CountryName = countryName }
        };

        [Fact]
        public void NewZealandLabelsSplitSuburbAndCityAndEndWithTheCountryCode()
        {
            var contact = Contact("Grey Lynn", "Auckland", "1021", "NZ", "New Zealand");
            // The delivery label puts a comma between city and postcode, and the WithPostCode
            // variant drops it.
            Assert.Equal(Lines("HARBOUR SUPPLIES", "ATTN: JO BLOGGS (021 555)", "12 QUEEN ST", "GREY LYNN", "AUCKLAND, 1021"), contact.Label_DeliveryAddress);
            Assert.Equal(Lines("HARBOUR SUPPLIES", "ATTN: JO BLOGGS (021 555)", "12 QUEEN ST", "GREY LYNN", "AUCKLAND 1021"), contact.Label_DeliveryAddress_WithPostCode);
            // For NZ the one-string return address ends with the country code and no trailing
            // newline.
            Assert.Equal("HARBOUR SUPPLIES\n12 QUEEN ST, GREY LYNN\nAUCKLAND 1021, NZ", contact.ReturnAddressFormat);
            Assert.Equal(Lines("HARBOUR SUPPLIES", "12 QUEEN ST", "GREY LYNN", "AUCKLAND 1021"), contact.FullAddress);

            // With a building the block has four lines, so suburb, city and postcode share one.
            contact.Address.BuildingName = "Dock 4";
            // The lines shown are the building followed by the street, so suburb, city and
            // postcode share the last line, joined by commas.
            Assert.Equal(Lines("HARBOUR SUPPLIES", "ATTN: JO BLOGGS (021 555)", "DOCK 4", "12 QUEEN ST", "GREY LYNN, AUCKLAND, 1021"), contact.Label_DeliveryAddress);
        }

        [Fact]
        public void AustralianLabelPutsThePostcodeAfterTheCityWithNoCountryLine()
        {
            var contact = Contact("Carlton", "Melbourne", "3053", "AU", "Australia");
            // With ContactPerson equal to Name, the AU label shows a PH line instead of ATTN.
            // Reading the label leaves ContactPerson empty, as the next assertion checks. The
            // suburb keeps its case while the city is upper-cased.
            contact.ContactPerson = contact.Name;
            Assert.Equal(Lines("HARBOUR SUPPLIES", "PH: 021 555", "12 QUEEN ST", "Carlton, MELBOURNE 3053"), contact.Label_DeliveryAddress_AU);
            Assert.Equal(string.Empty, contact.ContactPerson);
            // The international form upper-cases the suburb and ends with the country name.
            Assert.Equal(Lines("HARBOUR SUPPLIES", "12 QUEEN ST", "CARLTON", "MELBOURNE 3053", "AUSTRALIA"), contact.FullAddressInternational);
        }

        [Fact]
        public void OtherCountriesEndWithTheCountryName()
        {
            var contact = Contact("Soho", "London", "W1D 3QF", "GB", "United Kingdom");
            // Outside NZ the suburb keeps its case while the city and country are upper-cased.
            Assert.Equal(Lines("HARBOUR SUPPLIES", "ATTN: JO BLOGGS (021 555)", "12 QUEEN ST", "Soho, LONDON, W1D 3QF", "UNITED KINGDOM"), contact.Label_DeliveryAddress);
            // The AU label hands other countries to the plain label.
            Assert.Equal(contact.Label_DeliveryAddress, contact.Label_DeliveryAddress_AU);
            Assert.Equal("HARBOUR SUPPLIES\n12 QUEEN ST, Soho, LONDON W1D 3QF, UNITED KINGDOM", contact.ReturnAddressFormat);
            // A missing country name is caught and gives an empty label.
            contact.Address.CountryName = null;
            Assert.Equal(string.Empty, contact.Label_DeliveryAddress);
        }
    }

    public class ModelRuleTests
    {
        [Fact]
        public void PrintSpeedCountsWholeSecondsOnceThePrintIsDone()
        {
            var queued = new DateTime(2026, 1, 1, 8, 0, 0);
            // PrintSpeedSecs stays 0 while PrintedDT is unset. With 90.9 s between the two times
            // it gives 90, dropping the part second.
            var job = new PrintQueue { CreatedDT = queued };
            Assert.Equal(0, job.PrintSpeedSecs);
            job.PrintedDT = queued.AddSeconds(90.9);
            Assert.Equal(90, job.PrintSpeedSecs);
        }

        [Fact]
        public void CarrierRulesAndDefaults()
        {
            // A carrier counts as root when CarrierId equals RootCarrierId, and HasTrackPaks holds
            // for DomesticCourier. Changing the service type and root id below turns both off.
            var carrier = new Carrier { CarrierId = 4, RootCarrierId = 4, ServiceType = Carrier.ServiceTypeEnum.DomesticCourier };
            Assert.True(carrier.IsRootCarrier);
            Assert.True(carrier.HasTrackPaks);
            carrier.ServiceType = Carrier.ServiceTypeEnum.DomesticBulk;
            carrier.RootCarrierId = 1;
            Assert.False(carrier.IsRootCarrier);
            Assert.False(carrier.HasTrackPaks);
            // MLCCarriers has defaults on a new Carrier (AU and Site_Address), while
            // CarrierFieldMappings stays null.
            Assert.Equal("AU", carrier.MLCCarriers.Country);
            Assert.Equal(Carrier.OutboundAddressesEnum.Site_Address, carrier.MLCCarriers.OutboundAddressType);
            Assert.Null(carrier.CarrierFieldMappings);
        }

        [Fact]
        public void DeliveryTypeTextShowsTheDeliveryType()
        {
            var type = new CarrierDeliveryType { CarrierDeliveryTypeId = 2, CarrierId = 5, DeliveryType = "Overnight", Type = "X" };
            // ToString prints DeliveryType under the label Type, and the Type property "X" does
            // not appear.
            Assert.Equal("CarrierDeliveryTypeId='2', CarrierId='5', Type='Overnight'", type.ToString());
        }

        [Fact]
        public void IdsAndEnumViewsFollowEachOtherAndEnumsTravelAsNames()
        {
            var printer = new PrintAgentPrinter();
            // LabelTypeId and LabelType are one value seen two ways: the default id is 4, and
            // setting PDF_TO_PNG makes it 6.
            Assert.Equal(4, printer.LabelTypeId);
            printer.LabelType = LabelTypeEnum.PDF_TO_PNG;
            Assert.Equal(6, printer.LabelTypeId);
            // Enums are written and read as their names, not numbers, in JSON.
            Assert.Equal("\"PDF_TO_PNG\"", JsonConvert.SerializeObject(printer.LabelType));
            Assert.Equal("\"Reconnecting\"", JsonConvert.SerializeObject(ConnectionStateEnum.Reconnecting));
            Assert.Equal(ConnectionStateEnum.Disconnected, JsonConvert.DeserializeObject<ConnectionStateEnum>("\"Disconnected\""));
        }
    }

    public class EncryptionTests
    {
        [Fact]
        public void EncryptsAndDecryptsWithTheHashedKey()
        {
            // The non-ASCII character checks that the text survives the round trip intact.
            var cipher = Encryption.Encrypt("label 42 ü");
            Assert.NotEqual("label 42 ü", cipher);
            Assert.Equal("label 42 ü", Encryption.Decrypt(cipher));
            // The default overload gives the same cipher as an explicit true with
            // securityKeyPrefix. Equal output for equal input also shows the encryption is
            // deterministic.
            Assert.Equal(Encryption.Encrypt("label 42 ü", true, Encryption.securityKeyPrefix), cipher);
        }

        [Fact]
        public void AnAppendedKeyGivesAnotherCipherThatOnlyThatKeyOpens()
        {
            var cipher = Encryption.Encrypt("secret", "site-3");
            Assert.NotEqual(Encryption.Encrypt("secret"), cipher);
            Assert.Equal("secret", Encryption.Decrypt(cipher, "site-3"));
            // ThrowsAny passes either way: if Decrypt throws with the wrong key, or if it returns
            // other text and Assert.Equal fails.
            Assert.ThrowsAny<Exception>(() => Assert.Equal("secret", Encryption.Decrypt(cipher, "site-4")));
        }
    }
}
