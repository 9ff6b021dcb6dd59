/*
 * Offers members of many kinds for action steps to call. Add counts its calls in Calls, Is and
 * Echo return their argument, and Wide covers many parameter types. Take's List parameter and the
 * lifecycle name Update are both members the member-list test expects to be left out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Velvero.Tests {
    // A scene component whose members action steps call.
    public class TestComponent : MonoBehaviour {
        public string Text;
        public int Calls;

        public int Add(int A, int B) {
            Calls++;
            return A + B;
        }

        public bool Is(bool Value) {
            return Value;
        }

        public string Echo(string Value) {
            return Value;
        }

        public void Wide(sbyte A, byte B, ushort C, uint D, long E, ulong F, double G, DateTime H) {
        }

        public void Take(List<int> Values) {
        }

        public void Update() {
        }
    }
}
