/*
 * Stores one text value per GeneralDataType in the GeneralData table, using the enum's numeric
 * value as the row Id, and converts typed values to and from that text. Each public setter formats
 * its value as XML text and passes it to InternalSet. Each getter reads through InternalGet and
 * parses the text with the matching converter, returning null when no row exists. Every call opens
 * and disposes its own NvrDatabaseContext, so calls share no state. A value must be read back with
 * the type it was written with, because the XmlConvert parsers throw FormatException on text in
 * another format.
 */
namespace JALNOBEX.NVR.DAL.Configuration
{
    using System.Data.Entity;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Xml;
    using JALNOBEX.Common.Serialization;
    using JALNOBEX.Common.Types.GeneralData;
    using JALNOBEX.DAL.Common;

    /// <summary>
    /// DB routines for GeneralData
    /// </summary>
    public class DBGeneralData : DB
    {
        /// <summary>
        /// Set a configuration
        /// </summary>
        /// <param name="type">Configuration type</param>
        /// <param name="data">Configuration</param>
        public async Task Set<T>(GeneralDataType type, T data)
            where T : class
        {
            // The whole object is stored as one XML string, so Get must be called with the same T
            // to deserialize it.
            string properties = SerializationHelper.ToXml(data);
            await this.InternalSet(type, properties);
        }

        /// <summary>
        /// Get a configuration
        /// </summary>
        /// <param name="type">Configuration type</param>
        public async Task<T> Get<T>(GeneralDataType type)
            where T : class
        {
            string config = await this.InternalGet(type);
            // A missing row yields null rather than a default-constructed T.
            return config != null ? SerializationHelper.FromXml<T>(config) : null;
        }

        /// <summary>
        /// Set a configuration
        /// </summary>
        /// <param name="type">Configuration type</param>
        /// <param name="value">value of configuration</param>
        public async Task SetInt(GeneralDataType type, int value)
        {
            // XmlConvert writes culture-invariant text, so the stored value reads back the same
            // whatever the current culture.
            string properties = XmlConvert.ToString(value);
            await this.InternalSet(type, properties);
        }

        /// <summary>
        /// Get an int
        /// </summary>
        /// <param name="type">General Data type</param>
        public async Task<int?> GetInt(GeneralDataType type)
        {
            string config = await this.InternalGet(type);
            if (config == null) return null;
            // Text written by another setter, for example "true" from SetBool, makes this parse
            // throw.
            return XmlConvert.ToInt32(config);
        }

        public async Task SetGuid(GeneralDataType type, System.Guid value)
        {
            string properties = XmlConvert.ToString(value);
            await this.InternalSet(type, properties);
        }

        public async Task<System.Guid?> GetGuid(GeneralDataType type)
        {
            string config = await this.InternalGet(type);
            if (config == null) return null;
            return XmlConvert.ToGuid(config);
        }

        public async Task SetDateTime(GeneralDataType type, System.DateTime value)
        {
            // Utc mode converts a local time to UTC before formatting, so GetDateTime returns the
            // same instant with Kind set to Utc.
            string properties = XmlConvert.ToString(value, XmlDateTimeSerializationMode.Utc);
            await this.InternalSet(type, properties);
        }

        public async Task<System.DateTime?> GetDateTime(GeneralDataType type)
        {
            string config = await this.InternalGet(type);
            if (config == null) return null;
            return XmlConvert.ToDateTime(config, XmlDateTimeSerializationMode.Utc);
        }

        public async Task SetTimeSpan(GeneralDataType type, System.TimeSpan value)
        {
            string properties = XmlConvert.ToString(value);
            await this.InternalSet(type, properties);
        }

        public async Task<System.TimeSpan?> GetTimeSpan(GeneralDataType type)
        {
            string config = await this.InternalGet(type);
            if (config == null) return null;
            // The stored text is an ISO 8601 duration, for example 90 minutes is stored as
            // "PT1H30M".
            return XmlConvert.ToTimeSpan(config);
        }

        public async Task SetLong(GeneralDataType type, long value)
        {
            string properties = XmlConvert.ToString(value);
            await this.InternalSet(type, properties);
        }

        public async Task<long?> GetLong(GeneralDataType type)
        {
            string config = await this.InternalGet(type);
            if (config == null) return null;
            return XmlConvert.ToInt64(config);
        }
        public async Task SetBool(GeneralDataType type, bool value)
        {
            string properties = XmlConvert.ToString(value);
            await this.InternalSet(type, properties);
        }

        public async Task<bool?> GetBool(GeneralDataType type)
        {
            string config = await this.InternalGet(type);
            if (config == null) return null;
            // Only the XML forms "true", "false", "1" and "0" parse here.
            return XmlConvert.ToBoolean(config);
        }

        /// <summary>
        /// Upserts the single row for this type: it updates the row if it exists and otherwise
        /// creates it.
        /// </summary>
        private async Task InternalSet(GeneralDataType type, string value)
        {
            using (var context = NvrDatabaseContext.Get())
            {
                // The row is looked up by the enum's numeric value, so renaming an enum member
                // keeps its data while renumbering it does not.
                var data = await context.Entities.GeneralData.FirstOrDefaultAsync(g => g.Id == (long)type);
                if (data == null)
                {
                    // Name is set only when the row is created, so it keeps the enum name from
                    // that first write.
                    data = new GeneralData
                    {
                        Id = (int)type,
                        Name = type.ToString()
                    };
                    context.Entities.GeneralData.Add(data);
                }
                // Both the update and the insert paths end here, so one SaveChangesAsync covers
                // either case.
                data.Data = value;
                await context.Entities.SaveChangesAsync();
            }
        }

        private async Task<string> InternalGet(GeneralDataType type)
        {
            using (var context = NvrDatabaseContext.Get())
            {
                var data = await context.Entities.GeneralData.FirstOrDefaultAsync(g => g.Id == (long)type);
                // Returns null both when the row is absent and when its Data column is null, and
                // callers treat the two cases alike.
                return data?.Data;
            }
        }

        /// <summary>
        /// Removes the row for this type only when its stored text equals the Guid's default string
        /// form.
        /// </summary>
        public async Task DeleteGuidRow(GeneralDataType type, System.Guid guid)
        {
            string guidString = guid.ToString();
            using (var context = NvrDatabaseContext.Get())
            {
                // Matching on Data as well as Id means a row holding a different Guid is left
                // untouched.
                var data = await context.Entities.GeneralData.FirstOrDefaultAsync(g => g.Id == (long)type && g.Data == guidString);
                if(data != null)
                {
                    context.Entities.GeneralData.Remove(data);
                }
                // This save runs even when no row matched, in which case there is nothing to
                // write.
                await context.Entities.SaveChangesAsync();
            }
        }
    }
}
