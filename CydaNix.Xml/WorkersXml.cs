/*
 * Writes one worker's enrollment to an indented UTF-8 XML file through a single XmlTextWriter held
 * from construction until EndDocument. BeginDocument writes the declaration and opens
 * ENROLLMENT_DATA. One AddDemographicsData call then writes DEMOGRAPHIC_DATA and BIOMETRIC_DATA
 * side by side and closes the root. EndDocument finishes the document, flushes it and closes the
 * file. Finger images and templates are byte arrays stored as Base64 text, and every other value
 * is stored as the given string.
 */
namespace CydaNix.Xml
{
    using System;
    using System.Xml;
    using System.Collections;
using System.Text;

    public class WorkersXml
    {
        /// <summary>
        /// The constructor opens this writer on FilePath and every method shares it. Once
        /// EndDocument closes it, the instance cannot write again.
        /// </summary>
        XmlTextWriter objXmlTextWriter;
        /// <summary>
        /// The file at FilePath is created, or truncated if it exists, as soon as the object is
        /// built.
        /// </summary>
        public WorkersXml(string FilePath)
        {
            objXmlTextWriter = new XmlTextWriter(FilePath, Encoding.UTF8);
            objXmlTextWriter.Formatting = Formatting.Indented;
        }

        /// <summary>
        /// This must be the first call after construction. It leaves ENROLLMENT_DATA open for
        /// AddDemographicsData to fill.
        /// </summary>
        public void BeginDocument()
        {
            objXmlTextWriter.WriteStartDocument();
            objXmlTextWriter.WriteStartElement("ENROLLMENT_DATA");
        }

        /// <summary>
        /// This method writes no end element of its own, because AddDemographicsData already closes
        /// the root. WriteEndDocument closes whatever is still open, for instance when that call
        /// stopped partway. Flush then writes the buffered text before Close releases the file.
        /// </summary>
        public void EndDocument()
        {
            objXmlTextWriter.WriteEndDocument();
            objXmlTextWriter.Flush();
            objXmlTextWriter.Close();
        }
        /// <summary>
        /// Writes the whole worker record in one call: DEMOGRAPHIC_DATA, then BIOMETRIC_DATA as its
        /// sibling. Compared with DataXml, the demographic part has no OTHERNAMES or REGIONCODE
        /// element. The biometric part carries finger images and templates but no status or quality
        /// values.
        /// </summary>
        public void AddDemographicsData
            (
                 string Trccgcode,
                 string Title,
                 string Surname,
                 string FirstName,
                 string MiddleName,
                 string Gender,
                 string BirthDate,
                 string MaritalStatus,
                 string Nationality,
                 string State,
                 string Lga,
                 string HomeTown,
                 string Designation,
                 string Ordained,
                 string Province,
                 string PhoneNo,
                 string RegionName,
                 string ProvinceName,
                 string ProvinceCode,
                 string EnrolmentDate,
                 Hashtable Fingers, Hashtable FingerTemplate,
                 string Photo
            )
        {
            // Any exception goes on to the caller; the file then holds whatever elements were
            // written before it.
            // Every child is always written, and an empty string gives an empty element. A
            // null name, gender or birth date throws on ToUpper.
            objXmlTextWriter.WriteStartElement("DEMOGRAPHIC_DATA");
            objXmlTextWriter.WriteStartElement("TRCCG_CODE");
            if (Trccgcode != string.Empty)
            {
                objXmlTextWriter.WriteString(Trccgcode);
            }
            objXmlTextWriter.WriteEndElement();


            objXmlTextWriter.WriteStartElement("TITLE");
            if (Title != string.Empty)
            {
                objXmlTextWriter.WriteString(Title);
            }
            objXmlTextWriter.WriteEndElement();

           
            // ToUpper uses the current culture, so "ada" becomes "ADA" under most cultures, while
            // a Turkish culture maps i to a dotted capital I.
            objXmlTextWriter.WriteStartElement("SURNAME");
            if (Surname != string.Empty)
            {
                objXmlTextWriter.WriteString(Surname.ToUpper());
            }
            objXmlTextWriter.WriteEndElement();

            objXmlTextWriter.WriteStartElement("FIRSTNAME");
            if (FirstName != string.Empty)
            {
                objXmlTextWriter.WriteString(FirstName.ToUpper());
            }
            objXmlTextWriter.WriteEndElement();

            objXmlTextWriter.WriteStartElement("MIDDLENAME");
            if (MiddleName != string.Empty)
            {
                objXmlTextWriter.WriteString(MiddleName.ToUpper());
            }
            objXmlTextWriter.WriteEndElement();

            objXmlTextWriter.WriteStartElement("GENDER");
            if (Gender != string.Empty)
            {
                objXmlTextWriter.WriteString(Gender.ToUpper());
            }
            objXmlTextWriter.WriteEndElement();

            objXmlTextWriter.WriteStartElement("BIRTHDATE");
            if (BirthDate != string.Empty)
            {
                objXmlTextWriter.WriteString(BirthDate.ToUpper());
            }
            objXmlTextWriter.WriteEndElement();

            objXmlTextWriter.WriteStartElement("MARITALSTATUS");
            if (MaritalStatus != string.Empty)
            {
                objXmlTextWriter.WriteString(MaritalStatus);
            }
            objXmlTextWriter.WriteEndElement();

            objXmlTextWriter.WriteStartElement("NATIONALITY");
            if (Nationality != string.Empty)
            {
                objXmlTextWriter.WriteString(Nationality);
            }
            objXmlTextWriter.WriteEndElement();

            objXmlTextWriter.WriteStartElement("STATE");
            if (State != string.Empty)
            {
                objXmlTextWriter.WriteString(State);
            }
            objXmlTextWriter.WriteEndElement();

            objXmlTextWriter.WriteStartElement("LGA");
            if (Lga != string.Empty)
            {
                objXmlTextWriter.WriteString(Lga);
            }
            objXmlTextWriter.WriteEndElement();

            // HomeTown, Designation and EnrolmentDate keep mixed-case tag names. XML names are
            // case-sensitive, so a reader must match these exact spellings.
            objXmlTextWriter.WriteStartElement("HomeTown");
            if (HomeTown != string.Empty)
            {
                objXmlTextWriter.WriteString(HomeTown);
            }
            objXmlTextWriter.WriteEndElement();

            objXmlTextWriter.WriteStartElement("Designation");
            if (Designation != string.Empty)
            {
                objXmlTextWriter.WriteString(Designation);
            }
            objXmlTextWriter.WriteEndElement();

            objXmlTextWriter.WriteStartElement("ORDAINED");
            if (Ordained != string.Empty)
            {
                objXmlTextWriter.WriteString(Ordained);
            }
            objXmlTextWriter.WriteEndElement();

            objXmlTextWriter.WriteStartElement("PROVINCE");
            if (Province != string.Empty)
            {
                objXmlTextWriter.WriteString(Province);
            }
            objXmlTextWriter.WriteEndElement();

            objXmlTextWriter.WriteStartElement("PHONENUMBER");
            if (PhoneNo != string.Empty)
            {
                objXmlTextWriter.WriteString(PhoneNo);
            }
            objXmlTextWriter.WriteEndElement();


            objXmlTextWriter.WriteStartElement("REGIONNAME");
            if (RegionName != string.Empty)
            {
                objXmlTextWriter.WriteString(RegionName);
            }
            objXmlTextWriter.WriteEndElement();


            objXmlTextWriter.WriteStartElement("PROVINCENAME");
            if (ProvinceName != string.Empty)
            {
                objXmlTextWriter.WriteString(ProvinceName);
            }
            objXmlTextWriter.WriteEndElement();


            objXmlTextWriter.WriteStartElement("PROVINCECODE");
            if (ProvinceCode != string.Empty)
            {
                objXmlTextWriter.WriteString(ProvinceCode);
            }
            objXmlTextWriter.WriteEndElement();

            objXmlTextWriter.WriteStartElement("EnrolmentDate");
            if (EnrolmentDate != string.Empty)
            {
                objXmlTextWriter.WriteString(EnrolmentDate);
            }
            objXmlTextWriter.WriteEndElement();

            // Closes DEMOGRAPHIC_DATA so that BIOMETRIC_DATA opens as its sibling rather than as
            // its child.
            objXmlTextWriter.WriteEndElement();

// biometric data
            objXmlTextWriter.WriteStartElement("BIOMETRIC_DATA");

            // Images go left thumb, middle and little first, then the right-hand fingers in the
            // same order, each as its own element.
            objXmlTextWriter.WriteStartElement("LEFT_THUMB");
            // Both Hashtables need all six finger keys. A missing key gives null, and ToString
            // then throws, leaving the record cut short. A value that is not an empty string
            // must be a byte[].
            if (Fingers["LEFT_THUMB"].ToString() != string.Empty)
            {
                // A byte[] has the non-empty text System.Byte[], so every array reaches this line.
                // The bytes 1, 2, 3 are written as AQID, and a zero-length array gives an empty
                // element.
                objXmlTextWriter.WriteString(System.Convert.ToBase64String((byte[])Fingers["LEFT_THUMB"]));
            }
            objXmlTextWriter.WriteEndElement();
            objXmlTextWriter.WriteStartElement("LEFT_MIDDLE");
            if (Fingers["LEFT_MIDDLE"].ToString() != string.Empty)
            {
                objXmlTextWriter.WriteString(System.Convert.ToBase64String((byte[])Fingers["LEFT_MIDDLE"]));
            }
            objXmlTextWriter.WriteEndElement();
            objXmlTextWriter.WriteStartElement("LEFT_LITTLE");
            if (Fingers["LEFT_LITTLE"].ToString() != string.Empty)
            {
                objXmlTextWriter.WriteString(System.Convert.ToBase64String((byte[])Fingers["LEFT_LITTLE"]));
            }
            objXmlTextWriter.WriteEndElement();


            objXmlTextWriter.WriteStartElement("RIGHT_THUMB");
            if (Fingers["RIGHT_THUMB"].ToString() != string.Empty)
            {
                objXmlTextWriter.WriteString(System.Convert.ToBase64String((byte[])Fingers["RIGHT_THUMB"]));
            }
            objXmlTextWriter.WriteEndElement();
            objXmlTextWriter.WriteStartElement("RIGHT_MIDDLE");
            if (Fingers["RIGHT_MIDDLE"].ToString() != string.Empty)
            {
                objXmlTextWriter.WriteString(System.Convert.ToBase64String((byte[])Fingers["RIGHT_MIDDLE"]));
            }
            objXmlTextWriter.WriteEndElement();
            objXmlTextWriter.WriteStartElement("RIGHT_LITTLE");
            if (Fingers["RIGHT_LITTLE"].ToString() != string.Empty)
            {
                objXmlTextWriter.WriteString(System.Convert.ToBase64String((byte[])Fingers["RIGHT_LITTLE"]));
            }
            objXmlTextWriter.WriteEndElement();


            //Finger Templates
            objXmlTextWriter.WriteStartElement("LEFTTHUMB_TEMPLATE");
            // Template tags drop the underscore between side and finger, as in LEFTTHUMB_TEMPLATE,
            // but FingerTemplate is read with the same underscored keys as Fingers, such as
            // LEFT_THUMB.
            if (FingerTemplate["LEFT_THUMB"].ToString() != string.Empty)
            {
                objXmlTextWriter.WriteString(System.Convert.ToBase64String((byte[])FingerTemplate["LEFT_THUMB"]));
            }
            objXmlTextWriter.WriteEndElement();
            objXmlTextWriter.WriteStartElement("LEFTMIDDLE_TEMPLATE");
            if (FingerTemplate["LEFT_MIDDLE"].ToString() != string.Empty)
            {
                objXmlTextWriter.WriteString(System.Convert.ToBase64String((byte[])FingerTemplate["LEFT_MIDDLE"]));
            }
            objXmlTextWriter.WriteEndElement();
            objXmlTextWriter.WriteStartElement("LEFTLITTLE_TEMPLATE");
            if (FingerTemplate["LEFT_LITTLE"].ToString() != string.Empty)
            {
                objXmlTextWriter.WriteString(System.Convert.ToBase64String((byte[])FingerTemplate["LEFT_LITTLE"]));
            }
            objXmlTextWriter.WriteEndElement();


            objXmlTextWriter.WriteStartElement("RIGHTTHUMB_TEMPLATE");
            if (FingerTemplate["RIGHT_THUMB"].ToString() != string.Empty)
            {
                objXmlTextWriter.WriteString(System.Convert.ToBase64String((byte[])FingerTemplate["RIGHT_THUMB"]));
            }
            objXmlTextWriter.WriteEndElement();
            objXmlTextWriter.WriteStartElement("RIGHTMIDDLE_TEMPLATE");
            if (FingerTemplate["RIGHT_MIDDLE"].ToString() != string.Empty)
            {
                objXmlTextWriter.WriteString(System.Convert.ToBase64String((byte[])FingerTemplate["RIGHT_MIDDLE"]));
            }
            objXmlTextWriter.WriteEndElement();
            objXmlTextWriter.WriteStartElement("RIGHTLITTLE_TEMPLATE");
            if (FingerTemplate["RIGHT_LITTLE"].ToString() != string.Empty)
            {
                objXmlTextWriter.WriteString(System.Convert.ToBase64String((byte[])FingerTemplate["RIGHT_LITTLE"]));
            }
            objXmlTextWriter.WriteEndElement();



            // The photograph is written as the given text, without the Base64 step that the finger
            // data gets.
            objXmlTextWriter.WriteStartElement("PHOTOGRAPH");
            if (Photo != string.Empty)
            {
                objXmlTextWriter.WriteString(Photo);
            }
            objXmlTextWriter.WriteEndElement();
            // Closes BIOMETRIC_DATA.
            objXmlTextWriter.WriteEndElement();
            // Closes the ENROLLMENT_DATA root opened by BeginDocument, so each instance holds
            // exactly one worker record and EndDocument finds nothing left to close.
            objXmlTextWriter.WriteEndElement();
        }
    }
}
