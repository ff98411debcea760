/*
 * Tests for the two XML writers. Each test writes a document to a temporary file with
 * BeginDocument, an add call and EndDocument, then reloads the file with XDocument and checks
 * element values, so the file is read only after EndDocument has run.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml.Linq;
using CydaNix.Xml;
using Xunit;

namespace CydaNix.Tests
{
    public class XmlTests
    {
        /// <summary>
        /// Builds a finger table with six keys: LEFT_THUMB gets its own value and the five other
        /// fingers share one, so each test can tell the left thumb's output apart from the rest.
        /// </summary>
        static Hashtable Fingers(object leftThumb, object others)
        {
            Hashtable fingers = new Hashtable();
            foreach (string finger in new[] { "LEFT_MIDDLE", "LEFT_LITTLE", "RIGHT_THUMB", "RIGHT_MIDDLE", "RIGHT_LITTLE" })
                fingers[finger] = others;
            fingers["LEFT_THUMB"] = leftThumb;
            return fingers;
        }

        [Fact]
        public void DataXmlWritesAnEnrolmentFile()
        {
            string path = Path.GetTempFileName();
            DataXml xml = new DataXml(path);
            xml.BeginDocument();
            xml.AddDemographicsData("user-1", "Mr", "TR-1", "okafor", "emeka", "", "ike", "male", "1 jan 1980", "Married",
                "Nigerian", "Lagos", "Ikeja", "Ikeja", "Pastor", "Yes", "Lagos 1", "0801", "Region 1", "R1", "Province 1", "P1", "2026-12-14");
            // The three tables hold quality labels, quality numbers (87 for the left thumb, 60
            // elsewhere) and templates (a byte array for the left thumb, empty strings elsewhere);
            // the photo is passed as Base64 text and is expected back unchanged.
            xml.AddBiometricData(Fingers("GOOD", "GOOD"), Fingers(87, 60), Fingers(new byte[] { 1, 2, 3 }, ""), "cGhvdG8=");
            xml.EndDocument();

            XElement root = XDocument.Load(path).Root;
            File.Delete(path);
            Assert.Equal("ENROLLMENT_DATA", root.Name.LocalName);
            XElement person = root.Element("DEMOGRAPHIC_DATA");
            // Surname and birth date come back uppercased, while the home town keeps the case it
            // was given.
            Assert.Equal("OKAFOR", person.Element("SURNAME").Value);
            Assert.Equal("", person.Element("MIDDLENAME").Value);
            Assert.Equal("1 JAN 1980", person.Element("BIRTHDATE").Value);
            Assert.Equal("Ikeja", person.Element("HomeTown").Value);
            Assert.Equal("2026-12-14", person.Element("EnrolmentDate").Value);
            // The first argument, the user id, must not appear as the value of any demographic
            // element.
            Assert.DoesNotContain(person.Elements(), e => e.Value == "user-1");
            XElement biometrics = root.Element("BIOMETRIC_DATA");
            Assert.Equal("87", biometrics.Element("LEFT_THUMB_QUALITY").Value);
            // A byte array is written as Base64 text, and an empty string produces an empty
            // element.
            Assert.Equal(Convert.ToBase64String(new byte[] { 1, 2, 3 }), biometrics.Element("LEFT_THUMB").Value);
            Assert.Equal("", biometrics.Element("RIGHT_LITTLE").Value);
            Assert.Equal("cGhvdG8=", biometrics.Element("PHOTOGRAPH").Value);
        }

        [Fact]
        public void WorkersXmlWritesAWorkerFileAndReportsABadRecord()
        {
            string path = Path.GetTempFileName();
            WorkersXml xml = new WorkersXml(path);
            xml.BeginDocument();
            xml.AddDemographicsData("TR-2", "Mrs", "adeyemi", "bola", "", "female", "2 feb 1975", "Single", "Nigerian", "Oyo",
                "Ibadan North", "Ibadan", "Deacon", "No", "Oyo 2", "0802", "Region 2", "Province 2", "P2", "2026-12-14",
                Fingers(new byte[] { 4, 5 }, ""), Fingers(new byte[] { 6 }, ""), "");
            xml.EndDocument();

            XElement root = XDocument.Load(path).Root;
            Assert.Equal("ADEYEMI", root.Element("DEMOGRAPHIC_DATA").Element("SURNAME").Value);
            XElement biometrics = root.Element("BIOMETRIC_DATA");
            Assert.Equal(Convert.ToBase64String(new byte[] { 4, 5 }), biometrics.Element("LEFT_THUMB").Value);
            // The first table fills the finger elements and the second fills the matching template
            // elements, such as LEFTTHUMB_TEMPLATE.
            Assert.Equal(Convert.ToBase64String(new byte[] { 6 }), biometrics.Element("LEFTTHUMB_TEMPLATE").Value);
            Assert.Equal("", biometrics.Element("PHOTOGRAPH").Value);

            // A finger missing from the table is an error for the caller.
            Hashtable missing = Fingers(new byte[] { 4 }, "");
            // A Hashtable returns null for a missing key, so without RIGHT_THUMB the writer's
            // lookup yields null and the add call throws NullReferenceException.
            missing.Remove("RIGHT_THUMB");
            xml = new WorkersXml(path);
            xml.BeginDocument();
            Assert.Throws<NullReferenceException>(() => xml.AddDemographicsData("TR-3", "Mr", "bello", "musa", "", "male", "3 mar 1970",
                "Married", "Nigerian", "Kano", "Fagge", "Kano", "Elder", "No", "Kano 1", "0803", "Region 3", "Province 3", "P3",
                "2026-12-14", missing, missing, ""));
            xml.EndDocument();
            File.Delete(path);
        }
    }
}
