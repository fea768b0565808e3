/*
 * Delegate type named Stopped, called with the Guid that identifies a timer.
 */
namespace framework.gameframework.timing {
    using System;

    public delegate void Stopped(Guid timerID);
}
