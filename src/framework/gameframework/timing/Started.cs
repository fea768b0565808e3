/*
 * Delegate type named Started, called with the Guid that identifies a timer.
 */
namespace framework.gameframework.timing {
    using System;

    public delegate void Started(Guid timerID);
}
