/*
 * Asynchronous storage contract for rules: create, update, delete, list and fetch by id.
 */
using System;
using System.Threading.Tasks;

namespace JALNOBEX.Rules
{
    public interface IDBRule
    {
        Task<Rule> Create( Rule rule );

        Task Update( Rule rule );

        Task Delete( Guid id );

        Task<Rule[]> GetAll( );

        Task<Rule> GetRule( Guid id );
    }
}
