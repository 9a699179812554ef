/*
 * Reads, writes and deletes stored audio outputs and converts between the database entity
 * AudioOutput and Types.AudioOutput through AutoMapper maps set up once in the static constructor.
 * Ids and device ids are kept as strings, so each query turns its Guid into a string before
 * comparing. Each public method opens its own context through NvrDatabaseContext.Get and disposes
 * it on return. The GetAudioOutput overload that takes the entities lets a caller reuse a context
 * it already holds.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Linq;
using JALNOBEX.DAL.Common;

namespace JALNOBEX.NVR.DAL.Configuration
{
    public class DBAudioOutput : DB
    {

        static DBAudioOutput()
        {
            CreateMapping();
        }

        private static void CreateMapping()
        {
            Mapper.CreateMap<JALNOBEX.NVR.Types.AudioOutput, AudioOutput>();
            // Going back to Types.AudioOutput, OutputNum is cast to int explicitly rather than
            // mapped by name alone.
            Mapper.CreateMap<AudioOutput, JALNOBEX.NVR.Types.AudioOutput>()
                     .ForMember(dest => dest.OutputNum, opt => opt.MapFrom(src => (int)src.OutputNum));
        }


        public Types.AudioOutput GetAudioOutput(NVRConfigurationEntities db, Guid id)
        {
            // Guid.ToString gives the lowercase hyphenated form, so only rows whose Id was stored
            // in that same form match.
            var idStr = id.ToString();
            var dbSource = from outp in db.AudioOutput
                           where outp.Id == idStr
                           select outp;

            // Any and then First send two queries. A missing row returns null rather than
            // throwing.
            if (!dbSource.Any())
                return null;

            return Mapper.Map<Types.AudioOutput>(dbSource.First());
        }

        public Types.AudioOutput GetAudioOutput(Guid id)
        {
            using (var _db = NvrDatabaseContext.Get())
            {
                var db = _db.Entities;
                return GetAudioOutput(db, id);
            }
        }


        public Guid SetAudioOutput(Types.AudioOutput output, Guid deviceId)
        {
            using (var _db = NvrDatabaseContext.Get())
            {
                var db = _db.Entities;
                // The mapped entity is built from the caller's object. Its Id, DeviceId and saving
                // are all handled below.
                var sOut = Mapper.Map<AudioOutput>(output);

                SetId(sOut, output);

                // The deviceId argument replaces whatever DeviceId came from mapping the output.
                sOut.DeviceId = deviceId.ToString();
                // After updateNsave, sOut.Id must hold a Guid string, or the Guid.Parse in the
                // return throws.
                db.updateNsave("AudioOutput", sOut);

                return Guid.Parse(sOut.Id);
            }
        }

        public void DeleteAudioOutputs(Guid deviceId)
        {
            using (var dbWrapper = NvrDatabaseContext.Get())
            {
                var db = dbWrapper.Entities;
                var dId = deviceId.ToString();
                var outputs = from ao in db.AudioOutput
                              where ao.DeviceId == dId
                              select ao;

                // When the device has no outputs, no transaction is opened and nothing is saved.
                if (outputs.Count() != 0)
                {
                    using (var trans = dbWrapper.BeginTransaction())
                    {
                        // The removal and SaveChanges run inside the transaction, and Commit only
                        // comes after the save succeeds.
                        db.AudioOutput.RemoveRange(outputs);
                        db.SaveChanges();
                        trans.Commit();
                    }
                }
            }
        }

        public Types.AudioOutput[] GetAudioOutputs(Guid devToken)
        {
            using (var _db = NvrDatabaseContext.Get())
            {
                var db = _db.Entities;
                var list = new List<Types.AudioOutput>();
                IQueryable<AudioOutput> dbAudoutList;
                // Guid.Empty means no device filter, so every stored audio output is returned.
                if (devToken != Guid.Empty)
                {
                    var devStr = devToken.ToString();
                    dbAudoutList = from src in db.AudioOutput
                                   where src.DeviceId == devStr
                                   select src;
                }
                else
                {
                    dbAudoutList = from src in db.AudioOutput
                                   select src;
                }

                foreach (var audOut in dbAudoutList)
                {
                    // Each returned token is set to the row's Id. This changes only the tracked
                    // entity, and it is not written back because SaveChanges is never called here.
                    audOut.Token = audOut.Id.ToString();
                    list.Add(Mapper.Map<Types.AudioOutput>(audOut));
                }

                return list.ToArray();
            }
        }

        public Guid? FindAudioOutputId(string token, Guid deviceId)
        {
            using (var _db = NvrDatabaseContext.Get())
            {
                var db = _db.Entities;
                // A null or empty token returns null without querying the database.
                if (!string.IsNullOrEmpty(token))
                {
                    var dId = deviceId.ToString();
                    var dbSource = from vs in db.AudioOutput
                                   where vs.DeviceId == dId &&
                                   vs.Token == token
                                   select vs;

                    if (!dbSource.Any())
                        return null;

                    // If several outputs on the device share the token, the Id of the first one
                    // returned is used.
                    return Guid.Parse(dbSource.First().Id);
                }
                else
                    return null;
            }
        }
    }
}
