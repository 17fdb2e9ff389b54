// ReSharper disable once CheckNamespace

using UnityEngine;

// ReSharper disable once CheckNamespace
namespace Fabric.Answers.Internal
{
    /// <summary>
    ///     Wrapper for the AndroidJavaObject that represents the shared instance of Answers
    /// </summary>
    internal class AnswersSharedInstanceJavaObject
    {
        private AndroidJavaObject javaObject;

        public AnswersSharedInstanceJavaObject()
        {
            // Each wrapper fetches the Java Answers singleton through getInstance.
            var answersClass = new AndroidJavaClass("com.crashlytics.android.answers.Answers");
            javaObject = answersClass.CallStatic<AndroidJavaObject>("getInstance");
        }

        /// <summary>
        /// methodName must name a Java Answers method that accepts the wrapped event object.
        /// </summary>
        public void Log(string methodName, AnswersEventInstanceJavaObject eventInstance)
        {
            javaObject.Call(methodName, eventInstance.javaObject);
        }
    }
}
