/*
 * Registers the Vuforia behaviour component factory when the object wakes. Awake uses reflection
 * to find this runtime type's own private and public instance methods, and runs each one marked
 * with FactorySetter as a parameterless Action. The one marked method here replaces
 * BehaviourComponentFactory.Instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;


namespace Vuforia
{
    public class ComponentFactoryStarterBehaviour : MonoBehaviour
    {
        #region UNITY_MONOBEHAVIOUR_METHODS

        void Awake()
        {
            var methods = GetType().GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic).ToList();
            methods.AddRange(GetType().GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public));

            foreach (var method in methods)
            {
                var attributes = method.GetCustomAttributes(true);
                foreach (var attribute in attributes)
                {
                    if (attribute is FactorySetter)
                    {
                        // CreateDelegate throws ArgumentException unless the marked method is void
                        // with no parameters, so every FactorySetter method must match Action.
                        var action = Delegate.CreateDelegate(typeof(Action), this, method) as Action;
                        if (action != null)
                            action();
                    }
                }
            }
        }
        #endregion // UNITY_MONOBEHAVIOUR_METHODS


        #region PRIVATE_METHODS

        [FactorySetter]
        private void SetBehaviourComponentFactory()
        {
            Debug.Log("Setting BehaviourComponentFactory");
            BehaviourComponentFactory.Instance = new VuforiaBehaviourComponentFactory();
        }
        #endregion // PRIVATE_METHODS
    }
}
