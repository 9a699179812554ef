using System;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.Common;

namespace JALNOBEX.Rules
{
    /// <summary>
    /// Reads, adds and deletes the tenant's rules in the rule store (IDBRule, registered in the
    /// TenantLocator). Internal rules, made by the server itself, are deleted only when the
    /// caller says the rule is internal.
    /// </summary>
    public class RuleManager
    {
        private readonly IDBRule db;

        public RuleManager() : this(TenantLocator.Resolve<IDBRule>())
        {
        }

        public RuleManager(IDBRule db)
        {
            if (db == null)
                throw new ArgumentNullException(nameof(db));
            this.db = db;
        }

        /// <summary>
        /// The internal or user rules of one group (for example one recording) of the given type.
        /// </summary>
        public Rule[] GetRules(bool internalRules, Guid groupId, RuleGroupType groupType)
        {
            var rules = db.GetAll().GetAwaiter().GetResult() ?? new Rule[0];
            return rules.Where(r => r.Internal == internalRules && r.GroupId == groupId && r.GroupType == groupType).ToArray();
        }

        /// <summary>
        /// Deletes the rule; an internal rule only when internalRule is true.
        /// </summary>
        public async Task DeleteRule(Guid id, bool internalRule)
        {
            var rule = await db.GetRule(id);
            if (rule.Internal && !internalRule)
                throw new InvalidOperationException($"Rule {id} is internal to the server and cannot be deleted by a user.");
            await db.Delete(id);
        }

        /// <summary>
        /// Stores the rule and returns it with the id the store gave it.
        /// </summary>
        public Task<Rule> AddRule(Rule rule)
        {
            if (rule == null)
                throw new ArgumentNullException(nameof(rule));
            return db.Create(rule);
        }
    }
}
