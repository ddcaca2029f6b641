/*
 * Enumerates order events numbered 0 to 32: placement, confirmation, cancellation, courier and
 * driver handling, delivery, then group and order-update events. Each Description repeats the
 * member name, except for the three update events, whose text adds " (ORDER)". The last three
 * members are aliases of existing events.
 */
using System.ComponentModel;

namespace Entity {
    /// <summary>
    /// Order event codes. The Description text is the exact code string, so renaming a member is
    /// safe, but changing a description is not.
    /// </summary>
    public enum TIPO_EVENTO {
        /// <summary>
        /// NONE is 0, the value a field of this type holds until set.
        /// </summary>
        [Description("NONE")]
        NONE = 0,
        [Description("PLACED")]
        PLACED = 1,
        [Description("INTEGRATED")]
        INTEGRATED = 2,
        /// <summary>
        /// CONFIRMED (3) also answers to an alias at the end with the same Description.
        /// </summary>
        [Description("CONFIRMED")]
        CONFIRMED = 3,
        /// <summary>
        /// Cancellation request, failure and completion take 4 to 6; consumer-side cancellation has
        /// its own codes, 22 to 24.
        /// </summary>
        [Description("CANCELLATION_REQUESTED")]
        CANCELLATION_REQUESTED = 4,
        [Description("CANCELLATION_REQUEST_FAILED")]
        CANCELLATION_REQUEST_FAILED = 5,
        [Description("CANCELLED")]
        CANCELLED = 6,
        [Description("GOING_TO_ORIGIN")]
        GOING_TO_ORIGIN = 7,
        [Description("ARRIVED_AT_ORIGIN")]
        ARRIVED_AT_ORIGIN = 8,
        [Description("READY_TO_DELIVER")]
        READY_TO_DELIVER = 9,
        /// <summary>
        /// COLLECTED (10) also answers to the alias PICKED_UP.
        /// </summary>
        [Description("COLLECTED")]
        COLLECTED = 10,
        [Description("DISPATCHED")]
        DISPATCHED = 11,
        [Description("DELIVERED")]
        DELIVERED = 12,
        [Description("CONCLUDED")]
        CONCLUDED = 13,
        [Description("PICKUP_AREA_ASSIGNED")]
        PICKUP_AREA_ASSIGNED = 14,
        [Description("DELAY_NOTIFICATION")]
        DELAY_NOTIFICATION = 15,
        [Description("CHANGE_PREPARATION_TIME")]
        CHANGE_PREPARATION_TIME = 16,
        /// <summary>
        /// Driver events run 17 to 21: asking availability, requesting, success or failure, then
        /// assignment.
        /// </summary>
        [Description("REQUEST_DRIVER_AVAILABILITY")]
        REQUEST_DRIVER_AVAILABILITY = 17,
        [Description("REQUEST_DRIVER")]
        REQUEST_DRIVER = 18,
        [Description("REQUEST_DRIVER_SUCCESS")]
        REQUEST_DRIVER_SUCCESS = 19,
        [Description("REQUEST_DRIVER_FAILED")]
        REQUEST_DRIVER_FAILED = 20,
        [Description("ASSIGN_DRIVER")]
        ASSIGN_DRIVER = 21,
        [Description("CONSUMER_CANCELLATION_REQUESTED")]
        CONSUMER_CANCELLATION_REQUESTED = 22,
        [Description("CONSUMER_CANCELLATION_ACCEPTED")]
        CONSUMER_CANCELLATION_ACCEPTED = 23,
        [Description("CONSUMER_CANCELLATION_DENIED")]
        CONSUMER_CANCELLATION_DENIED = 24,
        /// <summary>
        /// Codes 25 to 29 cover a group: adding, executing, cancelling, collecting and assigning.
        /// </summary>
        [Description("ADDED_TO_GROUP")]
        ADDED_TO_GROUP = 25,
        [Description("EXECUTED_WITH_GROUP")]
        EXECUTED_WITH_GROUP = 26,
        [Description("CANCELLED_WITH_GROUP")]
        CANCELLED_WITH_GROUP = 27,
        [Description("COLLECTED_IN_GROUP")]
        COLLECTED_IN_GROUP = 28,
        [Description("ASSIGNED_WITH_GROUP")]
        ASSIGNED_WITH_GROUP = 29,
        /// <summary>
        /// This shares the numeric value 29 with ASSIGNED_WITH_GROUP, so the two cannot be told
        /// apart by number.
        /// </summary>
        [Description("UPDATE_REQUESTED (ORDER)")]
        UPDATE_REQUESTED = 29,
        /// <summary>
        /// UPDATE_DENIED and UPDATED take 30 and 31 right after the shared 29, so the numbers stay
        /// consecutive.
        /// </summary>
        [Description("UPDATE_DENIED (ORDER)")]
        UPDATE_DENIED = 30,
        [Description("UPDATED (ORDER)")]
        UPDATED = 31,
        /// <summary>
        /// BOX_ASSIGNED, 32, is the highest value; the aliases below reuse existing values and add
        /// no codes.
        /// </summary>
        [Description("BOX_ASSIGNED")]
        BOX_ASSIGNED = 32,
        // Other spellings that callers use for the events above.
        [Description("CONFIRMED")]
        ENVIO_CONFIRMATION_IFOOD = CONFIRMED,
        /// <summary>
        /// CANCELLATION_REQUEST_REQUESTED equals 4, so it compares equal to CANCELLATION_REQUESTED.
        /// </summary>
        [Description("CANCELLATION_REQUESTED")]
        CANCELLATION_REQUEST_REQUESTED = CANCELLATION_REQUESTED,
        [Description("COLLECTED")]
        PICKED_UP = COLLECTED
    }
}
