// Stand-in for Fabric Answers' internal AnswersEventInstanceJavaObject: only the wrapped Java object (nothing in the game builds one).
using UnityEngine;

namespace Fabric.Answers.Internal
{
    internal class AnswersEventInstanceJavaObject
    {
        public AndroidJavaObject javaObject;
    }
}
