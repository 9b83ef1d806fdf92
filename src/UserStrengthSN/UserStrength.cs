namespace UserStrengthSN
{
    public static class UserStrength
    {
        /// <summary>
        /// Nothing in this class assigns it, so GetUserStrength always returns 1.
        /// </summary>
        static int strength = 1;

        /// <summary>
        /// Gets the user strength.
        /// </summary>
        /// <returns></returns>
        public static int GetUserStrength()
        {
            return strength;
        }
    }
}
