/*
 * Stores rules as rows whose condition and on/off actions are data-contract-serialized with a
 * shared serializer, and converts between those rows and the Rules model. Create, Update and
 * Delete each open their own context and save before returning. Update and Delete load the row
 * through the private GetRule, which throws KeyNotFoundException for an unknown id.
 * UpdateRuleEntity and ToRuleModel map in opposite directions and must stay in step, column for
 * column.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using JALNOBEX.Common;
using JALNOBEX.Common.Serialization;
using JALNOBEX.DAL.Common;
using JALNOBEX.Rules;
using JALNOBEX.Rules.Conditions;


using System.Threading.Tasks;

namespace JALNOBEX.NVR.DAL.Configuration
{
    public class DBRule : DB, IDBRule
    {
        private static JalnobexTypeSerializer xmlserializer = TenantLocator.Resolve<JalnobexTypeSerializer>();

        public async Task<JALNOBEX.Rules.Rule> GetRule(Guid id)
        {
            using (var context = NvrDatabaseContext.Get())
            {
                return ToRuleModel(await GetRule(id.ToString(), context.Entities));
            }
        }

        public async Task<JALNOBEX.Rules.Rule[]> GetAll()
        {
            using (var context = NvrDatabaseContext.Get())
            {
                var db = context.Entities;

                // Every rule row is loaded; Enabled and Internal are not filtered on.
                var results = await db.Rule.ToListAsync();
                var rules = new List<JALNOBEX.Rules.Rule>();

                foreach (var ruleEntity in results)
                    rules.Add(ToRuleModel(ruleEntity));
                return rules.ToArray();
            }
        }

        private static async Task<JALNOBEX.NVR.DAL.Configuration.Rule> GetRule(string id, NVRConfigurationEntities db)
        {
            // Ids are compared as strings, so public callers pass the Guid's string form.
            var rule = await db.Rule.FirstOrDefaultAsync(r => r.Id == id);
            if (rule == null)
                throw new KeyNotFoundException(String.Format("Rule with id={0} was not found.", id));
            return rule;
        }

        public async Task Delete(Guid id)
        {
            using (var context = NvrDatabaseContext.Get())
            {
                var rule = await GetRule(id.ToString(), context.Entities);
                context.Entities.DeleteObject(rule);
                await context.Entities.SaveChangesAsync();
            }
        }

        public async Task Update(JALNOBEX.Rules.Rule rule)
        {
            using (var context = NvrDatabaseContext.Get())
            {
                var ruleEntity = await GetRule(rule.Id.ToString(), context.Entities);
                UpdateRuleEntity(ruleEntity, rule);
                await context.Entities.SaveChangesAsync();
            }
        }

        public async Task<JALNOBEX.Rules.Rule> Create(JALNOBEX.Rules.Rule newRule)
        {
            using (var context = NvrDatabaseContext.Get())
            {
                // A fresh Guid is always assigned; any Id already on newRule is ignored, because
                // UpdateRuleEntity never copies it.
                var ruleEntity = new Rule { Id = Guid.NewGuid().ToString() };
                UpdateRuleEntity(ruleEntity, newRule);
                context.Entities.Rule.Add(ruleEntity);
                await context.Entities.SaveChangesAsync();
                // The returned model carries the generated id, so callers should use it rather
                // than the object they passed in.
                return ToRuleModel(ruleEntity);
            }
        }

        private static void UpdateRuleEntity(Rule ruleEntity, JALNOBEX.Rules.Rule newRule)
        {
            // Stored as ticks: a 30-second interval becomes 300,000,000.
            ruleEntity.SuspensionInterval = newRule.SuspensionInterval.Ticks;
            ruleEntity.Enabled = newRule.Enabled;
            ruleEntity.Name = newRule.Name;
            ruleEntity.Internal = newRule.Internal;
            ruleEntity.Condition = xmlserializer.DataContractSerialize(newRule.Condition);
            // Null action lists are stored as null and read back by ToRuleModel as empty arrays,
            // so a null does not survive the round trip.
            ruleEntity.OnActions = newRule.OnActions != null ? xmlserializer.DataContractSerialize(newRule.OnActions) : null;
            ruleEntity.OffActions = newRule.OffActions != null ? xmlserializer.DataContractSerialize(newRule.OffActions) : null;
            // A missing group id is stored as null, which ToRuleModel reads back as no group.
            ruleEntity.GroupId = newRule.GroupId.HasValue ? newRule.GroupId.ToString() : null;
            ruleEntity.GroupType = (int)newRule.GroupType;
        }

        /// <summary>
        /// Convert DB model to Rule
        /// </summary>
        private static JALNOBEX.Rules.Rule ToRuleModel(Rule ruleEntity)
        {
            // SuspensionInterval is read with .Value, so a row with a null interval makes this
            // conversion throw; a null or empty GroupId maps to no group.
            var rule = new JALNOBEX.Rules.Rule
            {
                Id = Guid.Parse(ruleEntity.Id),
                Enabled = ruleEntity.Enabled,
                Name = ruleEntity.Name,
                Internal = ruleEntity.Internal,
                SuspensionInterval = TimeSpan.FromTicks(ruleEntity.SuspensionInterval.Value),
                Condition = xmlserializer.DataContractDeserialize<Condition>(ruleEntity.Condition),
                OnActions = ruleEntity.OnActions != null
                    ? xmlserializer.DataContractDeserialize<RuleAction[]>(ruleEntity.OnActions)
                    : new RuleAction[0],
                OffActions = ruleEntity.OffActions != null
                    ? xmlserializer.DataContractDeserialize<RuleAction[]>(ruleEntity.OffActions)
                    : new RuleAction[0],
                GroupId = !string.IsNullOrEmpty(ruleEntity.GroupId)
                    ? Guid.Parse(ruleEntity.GroupId)
                    : (Guid?)null,
                GroupType = (RuleGroupType)ruleEntity.GroupType
            };

            return rule;
        }
    }
}
