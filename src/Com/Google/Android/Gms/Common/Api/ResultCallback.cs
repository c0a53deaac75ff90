namespace Com.Google.Android.Gms.Common.Api
{
    /**
     * The interface used to receive {@link Result}s.
     */
    public interface ResultCallback <R> where R : Result
    {
        /**
         * Called when the operation which uses this callback is complete.
         *
         * @param result the result of the operation which uses this callback.
         */
        void onResult(R arg_Result_1);
    }
}
