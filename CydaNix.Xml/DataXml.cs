/*
 * Writes enrollment records to an indented UTF-8 XML file through one XmlTextWriter that is opened
 * when the object is built and held until EndDocument closes it. Calls must run in order.
 * BeginDocument writes the declaration and opens the ENROLLMENT_DATA root, each
 * AddDemographicsData or AddBiometricData call appends one finished child element under that root,
 * and EndDocument closes the root and releases the file. Every field gets its own element even
 * when its value is empty, so each record has a fixed set of tags.
 */
namespace CydaNix.Xml
{
    using System;
    using System.Xml;
    using System.Collections;
    using System.Text;
    public class DataXml
    {
        /// <summary>
        /// Every method shares this writer. After EndDocument calls Close, no method can write
        /// again, so one instance serves one file.
        /// </summary>
        XmlTextWriter objXmlTextWriter;
        /// <summary>
        /// Building the writer creates the file at FilePath, or truncates it if it already exists,
        /// before any content is written. Indented formatting changes only whitespace in the
        /// output.
        /// </summary>
        public DataXml(string FilePath)
        {
            objXmlTextWriter = new XmlTextWriter(FilePath, Encoding.UTF8);
            objXmlTextWriter.Formatting = Formatting.Indented;
        }

        /// <summary>
        /// This must be the first call after construction. The ENROLLMENT_DATA element opened here
        /// stays open as the parent of every record added afterwards.
        /// </summary>
        public void BeginDocument()
        {
            objXmlTextWriter.WriteStartDocument();
            objXmlTextWriter.WriteStartElement("ENROLLMENT_DATA");
        }

        /// <summary>
        /// Call this once, after the last record. WriteEndElement closes the innermost open
        /// element, which is ENROLLMENT_DATA when every Add call finished. WriteEndDocument then
        /// closes anything still open, such as a record cut short by an exception. Flush writes the
        /// buffered text before Close releases the file, and until this runs the file stays open.
        /// </summary>
        public void EndDocument()
        {
            objXmlTextWriter.WriteEndElement();
            objXmlTextWriter.WriteEndDocument();
            objXmlTextWriter.Flush();
            objXmlTextWriter.Close();
        }
        /// <summary>
        /// Appends one DEMOGRAPHIC_DATA element, so BeginDocument must come first. Children follow
        /// a fixed order that differs from the parameter order: TRCCG_CODE is written before TITLE
        /// although Title is passed first. Each value is tested only against the empty string, and
        /// an empty value still yields its element, self-closed by WriteEndElement.
        /// </summary>
        public void AddDemographicsData
            (
                 string UserId,
                 string Title,
                 string Trccgcode,
                 string Surname,
                 string FirstName,
                 string MiddleName,
                 string OtherNames,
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
                 string RegionCode,
                 string ProvinceName,
                 string ProvinceCode,
                 string EnrolmentDate
            )
        {
            // Each WriteStartElement below is paired with a WriteEndElement, and the last one in
            // the method closes this element, so the next record starts back at root level.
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

            

            // Names, gender and birth date are upper-cased with the current culture, so "ada"
            // becomes "ADA", while the other fields keep their case. A null value here makes
            // ToUpper throw after the earlier elements are already written.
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

            objXmlTextWriter.WriteStartElement("OTHERNAMES");
            if (OtherNames != string.Empty)
            {
                objXmlTextWriter.WriteString(OtherNames.ToUpper());
            }
            objXmlTextWriter.WriteEndElement();

            objXmlTextWriter.WriteStartElement("GENDER");
            if (Gender != string.Empty)
            {
                objXmlTextWriter.WriteString(Gender.ToUpper());
            }
            objXmlTextWriter.WriteEndElement();

            // The birth date is not parsed or checked here. It is written as the caller's text,
            // upper-cased, so a month name such as "jan" becomes "JAN".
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

            // HomeTown, Designation and EnrolmentDate use mixed-case tag names, unlike the rest.
            // XML names are case-sensitive, so a reader must match these exact spellings.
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

            // WriteString escapes markup characters in every field, so "A&B" is stored as A&amp;B
            // and reads back as A&B.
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

            objXmlTextWriter.WriteStartElement("REGIONCODE");
            if (RegionCode != string.Empty)
            {
                objXmlTextWriter.WriteString(RegionCode);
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

            // Closes DEMOGRAPHIC_DATA. Without this, the next record would nest inside this one.
            objXmlTextWriter.WriteEndElement();
        }
        /// <summary>
        /// Appends one BIOMETRIC_DATA element holding six finger statuses, then six qualities, then
        /// six finger images, then the photograph. Each Hashtable needs the keys LEFT_THUMB,
        /// LEFT_MIDDLE, LEFT_LITTLE, RIGHT_THUMB, RIGHT_MIDDLE and RIGHT_LITTLE. A missing key
        /// returns null, and the following ToString throws with the element left unfinished.
        /// </summary>
        public void AddBiometricData(Hashtable FingerStatus, Hashtable FingerQuality, Hashtable Fingers, string Photo)
        {
            objXmlTextWriter.WriteStartElement("BIOMETRIC_DATA");
            objXmlTextWriter.WriteStartElement("LEFT_THUMB_STATUS");
            // Status and quality values may be any object, and their ToString text is written, so
            // a quality of 85 is stored as 85. Only a value whose text is empty gives an empty
            // element.
            if (FingerStatus["LEFT_THUMB"].ToString() != string.Empty)
            {
                objXmlTextWriter.WriteString(FingerStatus["LEFT_THUMB"].ToString());
            }
            objXmlTextWriter.WriteEndElement();
            objXmlTextWriter.WriteStartElement("LEFT_MIDDLE_STATUS");
            if (FingerStatus["LEFT_MIDDLE"].ToString() != string.Empty)
            {
                objXmlTextWriter.WriteString(FingerStatus["LEFT_MIDDLE"].ToString());
            }
            objXmlTextWriter.WriteEndElement();
            objXmlTextWriter.WriteStartElement("LEFT_LITTLE_STATUS");
            if (FingerStatus["LEFT_LITTLE"].ToString() != string.Empty)
            {
                objXmlTextWriter.WriteString(FingerStatus["LEFT_LITTLE"].ToString());
            }
            objXmlTextWriter.WriteEndElement();
            objXmlTextWriter.WriteStartElement("RIGHT_THUMB_STATUS");
            if (FingerStatus["RIGHT_THUMB"].ToString() != string.Empty)
            {
                objXmlTextWriter.WriteString(FingerStatus["RIGHT_THUMB"].ToString());
            }
            objXmlTextWriter.WriteEndElement();
            objXmlTextWriter.WriteStartElement("RIGHT_MIDDLE_STATUS");
            if (FingerStatus["RIGHT_MIDDLE"].ToString() != string.Empty)
            {
                objXmlTextWriter.WriteString(FingerStatus["RIGHT_MIDDLE"].ToString());
            }
            objXmlTextWriter.WriteEndElement();
            objXmlTextWriter.WriteStartElement("RIGHT_LITTLE_STATUS");
            if (FingerStatus["RIGHT_LITTLE"].ToString() != string.Empty)
            {
                objXmlTextWriter.WriteString(FingerStatus["RIGHT_LITTLE"].ToString());
            }
            objXmlTextWriter.WriteEndElement();

            objXmlTextWriter.WriteStartElement("LEFT_THUMB_QUALITY");
            if (FingerQuality["LEFT_THUMB"].ToString() != string.Empty)
            {
                objXmlTextWriter.WriteString(FingerQuality["LEFT_THUMB"].ToString());
            }
            objXmlTextWriter.WriteEndElement();
            objXmlTextWriter.WriteStartElement("LEFT_MIDDLE_QUALITY");
            if (FingerQuality["LEFT_MIDDLE"].ToString() != string.Empty)
            {
                objXmlTextWriter.WriteString(FingerQuality["LEFT_MIDDLE"].ToString());
            }
            objXmlTextWriter.WriteEndElement();
            objXmlTextWriter.WriteStartElement("LEFT_LITTLE_QUALITY");
            if (FingerQuality["LEFT_LITTLE"].ToString() != string.Empty)
            {
                objXmlTextWriter.WriteString(FingerQuality["LEFT_LITTLE"].ToString());
            }
            objXmlTextWriter.WriteEndElement();
            objXmlTextWriter.WriteStartElement("RIGHT_THUMB_QUALITY");
            if (FingerQuality["RIGHT_THUMB"].ToString() != string.Empty)
            {
                objXmlTextWriter.WriteString(FingerQuality["RIGHT_THUMB"].ToString());
            }
            objXmlTextWriter.WriteEndElement();
            objXmlTextWriter.WriteStartElement("RIGHT_MIDDLE_QUALITY");
            if (FingerQuality["RIGHT_MIDDLE"].ToString() != string.Empty)
            {
                objXmlTextWriter.WriteString(FingerQuality["RIGHT_MIDDLE"].ToString());
            }
            objXmlTextWriter.WriteEndElement();
            objXmlTextWriter.WriteStartElement("RIGHT_LITTLE_QUALITY");
            if (FingerQuality["RIGHT_LITTLE"].ToString() != string.Empty)
            {
                objXmlTextWriter.WriteString(FingerQuality["RIGHT_LITTLE"].ToString());
            }
            objXmlTextWriter.WriteEndElement();

            // For a byte[] value, ToString returns the type name System.Byte[], which is never
            // empty, so this test skips only values that are empty strings. Any other value must
            // cast to byte[]. A zero-length array passes and gives an empty element, while the
            // bytes 1, 2, 3 are written as AQID.
            objXmlTextWriter.WriteStartElement("LEFT_THUMB");
            if (Fingers["LEFT_THUMB"].ToString() != string.Empty)
            {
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

            // The photograph is written as the given text, without the Base64 step the finger
            // images get, so the caller supplies it already as text.
            objXmlTextWriter.WriteStartElement("PHOTOGRAPH");
            if (Photo != string.Empty)
            {
                objXmlTextWriter.WriteString(Photo);
            }
            objXmlTextWriter.WriteEndElement();
            // Closes BIOMETRIC_DATA. It sits beside DEMOGRAPHIC_DATA under the root and carries no
            // code field, so a reader pairs the two by their position in the file.
            objXmlTextWriter.WriteEndElement();
        }
    }
}
