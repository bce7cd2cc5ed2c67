using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// A component to instantiate the Vuforia Component Factory.
    /// It allows to replace the Vuforia default behaviours by providing a
    /// custom implementation that will be used at au AddComponent-time.
    /// See IBehaviourComponentFactory.cs
    /// </summary>
    public class ComponentFactoryStarterBehaviour : MonoBehaviour
    {
        /// <summary>
        /// This runs in Awake, so the factory is replaced before any Start method runs.
        /// </summary>
        void Awake()
        {
            // execute all methods with the FactorySetter attribute.
            var methods =
                GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly).ToList();
            // DeclaredOnly limits the search to methods declared on this exact type, both private
            // and public ones.
            methods.AddRange(GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            foreach (var method in methods)
                foreach (var attribute in method.GetCustomAttributes(true))
                {
                    if (attribute is FactorySetter)
                    {
                        // Only a parameterless void method binds to Action. Any other signature
                        // makes CreateDelegate throw ArgumentException instead of returning null.
                        var action = Delegate.CreateDelegate(typeof(Action), this, method) as Action;
                        if (action != null)
                            action();
                    }
                }
        }


        [FactorySetter]
        void SetBehaviourComponentFactory()
        {
            Debug.Log("Setting BehaviourComponentFactory");
            // From here on Vuforia behaviours added as components come from this factory.
            BehaviourComponentFactory.Instance = new VuforiaBehaviourComponentFactory();
        }
    }
}
