/*
 * Callback signature that receives a timer's Guid together with a float time value.
 */
namespace framework.gameframework.timing {
    using System;

    public delegate void Updated(Guid timerID, float time);
}
