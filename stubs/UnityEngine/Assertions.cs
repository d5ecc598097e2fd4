// Stand-in for part of the Unity engine: UnityEngine.Assertions (Assert throws AssertionException when raiseExceptions, else logs an error; like Unity's development builds).
using System;
using System.Collections.Generic;

namespace UnityEngine.Assertions
{
    public class AssertionException : UnityException
    {
        private readonly string m_UserMessage;

        public AssertionException(string message, string userMessage) : base(message)
        {
            m_UserMessage = userMessage;
        }

        public override string Message => m_UserMessage != null ? base.Message + "\n" + m_UserMessage : base.Message;
    }

    /// <summary>
    /// In this stub every call runs its check, unlike Unity, where these methods are marked
    /// Conditional("UNITY_ASSERTIONS") so the compiler drops calls to them from builds that do not
    /// define that symbol.
    /// </summary>
    public static class Assert
    {
        /// <summary>Whether a failed assertion throws (true here, as the tests want to see them) or only logs.</summary>
        public static bool raiseExceptions = true;

        private static void Fail(string message, string userMessage)
        {
            if (raiseExceptions)
            {
                throw new AssertionException(message, userMessage);
            }
            Debug.LogError("Assertion failed. " + message + (userMessage != null ? "\n" + userMessage : string.Empty));
        }

        public static void IsTrue(bool condition) => IsTrue(condition, null);

        public static void IsTrue(bool condition, string message)
        {
            if (!condition)
            {
                Fail("Value was False", message);
            }
        }

        public static void IsFalse(bool condition) => IsFalse(condition, null);

        public static void IsFalse(bool condition, string message)
        {
            if (condition)
            {
                Fail("Value was True", message);
            }
        }

        public static void IsNull<T>(T value) where T : class => IsNull(value, null);

        public static void IsNull<T>(T value, string message) where T : class
        {
            if (!IsNullLike(value))
            {
                Fail($"{value} was not Null", message);
            }
        }

        public static void IsNotNull<T>(T value) where T : class => IsNotNull(value, null);

        public static void IsNotNull<T>(T value, string message) where T : class
        {
            if (IsNullLike(value))
            {
                Fail("Value was Null", message);
            }
        }

        private static bool IsNullLike(object value) => value is Object o ? o == null : value == null;

        public static void AreEqual<T>(T expected, T actual) => AreEqual(expected, actual, null);

        public static void AreEqual<T>(T expected, T actual, string message)
        {
            if (!Same(expected, actual))
            {
                Fail($"Values are not equal.\nExpected: {expected} == {actual}", message);
            }
        }

        public static void AreNotEqual<T>(T expected, T actual) => AreNotEqual(expected, actual, null);

        public static void AreNotEqual<T>(T expected, T actual, string message)
        {
            if (Same(expected, actual))
            {
                Fail($"Values are equal.\nExpected: {expected} != {actual}", message);
            }
        }

        private static bool Same<T>(T expected, T actual)
        {
            if (expected is Object || actual is Object)
            {
                return (expected as Object) == (actual as Object);
            }
            return EqualityComparer<T>.Default.Equals(expected, actual);
        }

        public static void AreApproximatelyEqual(float expected, float actual) => AreApproximatelyEqual(expected, actual, 0.00001f, null);

        public static void AreApproximatelyEqual(float expected, float actual, string message) => AreApproximatelyEqual(expected, actual, 0.00001f, message);

        public static void AreApproximatelyEqual(float expected, float actual, float tolerance) => AreApproximatelyEqual(expected, actual, tolerance, null);

        public static void AreApproximatelyEqual(float expected, float actual, float tolerance, string message)
        {
            if (Math.Abs(actual - expected) > tolerance)
            {
                Fail($"Values are not close enough.\nExpected: {expected} == {actual}", message);
            }
        }
    }
}
