/*
 * Tests the data layer: the typed lists that refuse duplicates, and the managers that add and read
 * enrollment, next-of-kin, profile and LGA rows through StandIn.Connection. Keys come from new
 * GUIDs, so rows from earlier runs cannot collide. A repeated add is expected to return null
 * rather than throw. Two tests cap the connection pool so that any connection a manager fails to
 * give back makes the next call fail.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using CydaNix.Data;
using Xunit;

namespace CydaNix.Tests
{
    public class DataTests
    {
        // Lagos and an id no state has, from the states the schema ships.
        static readonly Guid Lagos = new Guid("40f7680c-e886-4b85-81a9-4ca2a56cb99b");

        [Fact]
        public void DocumentListKeepsOneDocumentPerType()
        {
            // Sameness is judged by DocumentType: a new Document with a type already present
            // counts as present in Add, Insert, Contains and Remove.
            DocumentList documents = new DocumentList();
            documents.Add(new Document("Passport"));
            documents.Add(new Document("Licence"));

            Assert.Throws<Exception>(() => documents.Add(new Document("Passport")));
            Assert.Throws<Exception>(() => documents.Insert(0, new Document("Licence")));
            Assert.True(documents.Contains(new Document("Passport")));
            // Removing a type that is absent returns false instead of throwing.
            Assert.False(documents.Remove(new Document("Certificate")));
            // Remove also takes the type name alone.
            documents.Remove("Passport");
            Assert.False(documents.Contains(new Document("Passport")));
            // With Passport gone, Licence moves to index 0.
            Assert.Equal("Licence", documents[0].DocumentType);

            // Setting an index replaces the document there, unless another one has that type.
            documents.Add(new Document("Passport"));
            // The list is [Licence, Passport]. Setting index 0 to Certificate is allowed because
            // no other entry has that type.
            documents[0] = new Document("Certificate");
            Assert.Equal("Certificate", documents[0].DocumentType);
            Document passport = new Document("Passport");
            // Index 1 already holds a Passport, and a new Passport may replace it because the only
            // match is the entry being replaced.
            documents[1] = passport;
            Assert.Same(passport, documents[1]);
            // The list is [Certificate, Passport]. Putting a Passport at index 0 would duplicate
            // index 1, so it throws.
            Assert.Throws<Exception>(() => documents[0] = new Document("Passport"));
        }

        [Fact]
        public void LgaListKeepsOneLgaPerId()
        {
            State state = new State(Lagos, "LA");
            Lga ikeja = new Lga("Ikeja", "IKJ", state, DateTime.Now);
            LgaList lgas = new LgaList();
            lgas.Add(ikeja);

            // A different name and code with the same LgaID still count as a duplicate.
            Assert.Throws<Exception>(() => lgas.Add(new Lga(ikeja.LgaID, "Ikeja again", "IKJ", state, DateTime.Now)));
            Assert.Throws<Exception>(() => lgas.Insert(0, ikeja));
            Lga sameId = new Lga(ikeja.LgaID, "Other", "OTH", state, DateTime.Now);
            // sameId differs in every field except the id, and it still matches and removes ikeja.
            Assert.True(lgas.Contains(sameId));
            Assert.True(lgas.Remove(sameId));
            Assert.Empty(lgas);

            Lga epe = new Lga("Epe", "EPE", state, DateTime.Now);
            lgas.Add(ikeja);
            // The list is [ikeja]. Replacing index 0 with epe is allowed, and ikeja may then be
            // added again.
            lgas[0] = epe;
            Assert.Same(epe, lgas[0]);
            lgas.Add(ikeja);
            // The list is [epe, ikeja]. sameId would duplicate ikeja at index 1.
            Assert.Throws<Exception>(() => lgas[0] = sameId);
        }

        [Fact]
        public void EnrolsAMemberOnce()
        {
            EnrollmentManager manager = new EnrollmentManager(StandIn.Connection);
            // A new 32-digit id keeps this member apart from rows left by earlier runs.
            string userId = Guid.NewGuid().ToString("N");
            DateTime birth = new DateTime(1980, 1, 1);

            Enrollment enrollment = manager.AddBioData(userId, "C1", "Mr", "TR-1", "Okafor", "Emeka", "", "", "M", birth,
                "Yes", "Lagos 1", "01", "0801", "", "emeka@example.com", DateTime.Now);
            Assert.Equal(userId, enrollment.UserId);
            Assert.Equal(birth, enrollment.DateOfBirth);
            // A second AddBioData for the same user id returns null instead of adding a row.
            Assert.Null(manager.AddBioData(userId, "C1", "Mr", "TR-1", "Okafor", "Emeka", "", "", "M", birth,
                "Yes", "Lagos 1", "01", "0801", "", "emeka@example.com", DateTime.Now));
        }

        [Fact]
        public void AddsTheNextOfKinOfAMember()
        {
            NextOfKinManager manager = new NextOfKinManager(StandIn.Connection);
            string member = Guid.NewGuid().ToString("N");

            NextOfKin kin = manager.AddBioData(member, "Okafor", "Ada", "", "1 Allen Avenue", "", "Ikeja", "Wife", "0802");
            Assert.Equal("Wife", kin.NRelationship);
            // A second next of kin for the same member returns null, even with a different name
            // and relationship.
            Assert.Null(manager.AddBioData(member, "Okafor", "Obi", "", "1 Allen Avenue", "", "Ikeja", "Son", "0803"));
        }

        [Fact]
        public void ReadsAMemberProfile()
        {
            string member = Guid.NewGuid().ToString("N");
            // 20000 bytes repeating 0 to 255, so the read-back compares a long value byte for
            // byte.
            byte[] photo = Enumerable.Range(0, 20000).Select(i => (byte)i).ToArray();
            // The enrolment program writes the profiles; the test stores one directly.
            using (SqlConnection connection = new SqlConnection(StandIn.Connection))
            using (SqlCommand insert = new SqlCommand(
                "INSERT INTO MembershipProfiles VALUES (@id, 'Mr', 'TR-9', 'Okafor', 'Emeka', 'Chukwu', '', 'M', '1980-01-01', " +
                "'Married', 'Nigerian', 'Anambra', 'Onitsha', 'Onitsha', 'Pastor', '0801', '2005-06-04', 'Lagos', 'Church', " +
                "'Igbo, English', 'Yes', 'emeka@example.com', 'Lagos 1', '1 Allen Avenue', '', 'Ikeja', 'Ikeja', 'Lagos', " +
                "'Anambra', 'Nigerian', 'Nigeria', @photo)", connection))
            {
                insert.Parameters.AddWithValue("@id", member);
                insert.Parameters.AddWithValue("@photo", photo);
                connection.Open();
                insert.ExecuteNonQuery();
            }

            // A pool of one connection: a reader left open would keep it from the next call.
            MembershipIDManager manager = new MembershipIDManager(StandIn.Connection + ";Max Pool Size=1");
            MembID profile = manager.GetMembID(member);
            Assert.Equal("Chukwu", profile.MiddleName);
            // The stored '2005-06-04' comes back as a DateTime at midnight.
            Assert.Equal(new DateTime(2005, 6, 4), profile.DateOfMarriage);
            Assert.Equal("Nigeria", profile.CCountryOfResidence);
            Assert.Equal(photo, profile.Photo);
            // An unknown member gives null. In the one-connection pool, this call also shows the
            // connection was returned after the first read.
            Assert.Null(manager.GetMembID("no such member"));
        }

        [Fact]
        public void KeepsTheLgasOfAState()
        {
            // A pool of two, as a list holds one for its rows and one for their state: a reader left
            // open would keep one from the next call.
            LgaManager manager = new LgaManager(StandIn.Connection + ";Max Pool Size=2");
            Guid ikeja = Guid.NewGuid(), epe = Guid.NewGuid();
            // The time has no fractional seconds, so the equality check after reading it back does
            // not depend on how finely the column keeps time.
            DateTime modified = new DateTime(2026, 12, 14, 10, 30, 0);

            // The Lga returned by AddLGA carries its state's code, which the caller never passed.
            Assert.Equal("LA", manager.AddLGA(ikeja, "Ikeja", "IKJ", Lagos, modified).StateCode);
            Assert.NotNull(manager.AddLGA(epe, "Epe", "EPE", Lagos, modified));
            // A state id that matches no state gives null.
            Assert.Null(manager.AddLGA(Guid.NewGuid(), "Nowhere", "NWH", Guid.NewGuid(), modified));
            // Adding an LGA id that already exists also gives null.
            Assert.Null(manager.AddLGA(ikeja, "Ikeja again", "IKJ", Lagos, modified));

            Lga lga = manager.GetLga(ikeja);
            Assert.Equal("Ikeja", lga.LgaName);
            Assert.Equal(Lagos, lga.StateID);
            Assert.Equal("LA", lga.StateCode);
            Assert.Equal(modified, lga.ModifiedDate);
            LgaList lgas = manager.GetLgas(Lagos);
            // Contains compares by LgaID, so objects read in separate calls still match.
            Assert.True(lgas.Contains(lga) && lgas.Contains(manager.GetLga(epe)));
            Assert.Empty(manager.GetLgas(Guid.NewGuid()));

            // RemoveLGA returns true when it deletes the row, and false once the row is already
            // gone.
            Assert.True(manager.RemoveLGA(ikeja));
            Assert.False(manager.RemoveLGA(ikeja));
            Assert.Null(manager.GetLga(ikeja));
        }
    }
}
