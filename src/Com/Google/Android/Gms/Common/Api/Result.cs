namespace Com.Google.Android.Gms.Common.Api
{
    /**
     * Represents the result of an operation. This is an immutable object. The object may represent a
     * successful or unsuccessful operation, depending the status code returned from
     * {@link #getStatus()}.
     */
    public interface Result {

        /**
         * Returns a {@link Status} instance encapsulating the result of an operation. The Status
         * provides success or failure information about this operation. It may also represent an error
         * if the operation could not complete. If the {@link Status} for this Result can be shown to
         * the user, it will provide a localized, human-readable message.
         *
         * @return the {@link Status} encomposing result information about this operation.
         */
        Status getStatus();
    }
}
