/*
 * Delegate type named Finished, called with the Guid that identifies a timer.
 */
namespace framework.gameframework.timing {
    using System;

    public delegate void Finished(Guid timerID);
}
