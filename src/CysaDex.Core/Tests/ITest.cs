/*
 * Declares a three-step test contract: Prepare, Run with a completion callback, and Cleanup.
 */
using System;

namespace CysaDex.Core.Tests
{
    public interface ITest
    {
        void Prepare();
        void Run(Action<Test> callback);
        void Cleanup();
    }
}
