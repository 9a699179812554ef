/*
 * Shared identity members Id, DeviceId and Token; ICommonType adds a Name to them.
 */
namespace JALNOBEX.Common.Types
{
    using System;


    public interface IBaseCommonType
    {
        Guid Id { get; set;}
        Guid DeviceId { get; set;}
        string Token { get; set;}
    }

    public interface ICommonType : IBaseCommonType
    {
        string Name { get; set;}
    }
}
