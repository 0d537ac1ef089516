/*
 * Server contract in which clients, identified by an address and guid pair, attach or detach, take
 * and release a lock, run commands that return an ExecuteResult, and set or read named parameters.
 */
using System;
 
namespace AutomationInterface
{
    public interface IAutomationServer
    {
        void AttachClient(string name, string guid, IAutomationClient client);
        void AttachClient(string address, string guid);
        void DetachClient(string address, string guid);
        bool HasLock { get; }
        bool Lock(string address, string guid);
        void Release(string address, string guid);
        ExecuteResult Execute(string address, string guid, string command, object[] arguments);
        void Set(string address, string guid, string parameter, object value);
        Object Get(string parameter);
        Object Get(string parameter, object[] arguments);
    }
}
