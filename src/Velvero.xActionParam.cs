/*
 * Configures and runs one reflective call as a step of an xAction: a public method or field on a
 * GameObject, or on one of its components picked by type name and index, chosen from a cached,
 * name-sorted member list. Argument values are stored by parameter position in one array per value
 * type, so the step can be serialized. Initialize sizes those arrays for the chosen member, and
 * GetParam and SetParam convert between the arrays and the real parameter types. OnAction runs the
 * step at once or after Delay through a coroutine on xActionManager.Instance. DoAction checks the
 * Return of the Condition step, pulls in linked Return values from Action.Params, invokes the
 * member and stores its Return. Once past its Target check, DoAction starts Finish from a finally
 * block.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Velvero {

    /// <summary>
    /// A serializable step that names a member on Target, or on a component of it, plus the
    /// argument values to pass; the steps in Action.Params are read by index for their Return
    /// values.
    /// </summary>
    [Serializable]
    public class xActionParam : xObject {

        /// <summary>
        /// One reflected member with its lookup key. Name has the form DeclaringType/Member for
        /// fields and DeclaringType/Member/(ParamType,...) for methods, and MemberName must equal
        /// it exactly to be found.
        /// </summary>
        public class xMemberInfo {
            public MemberInfo Info;
            public string Name;
        }

        /// <summary>
        /// Shared by every instance and keyed by the full name of the reflected type. The lists it
        /// holds are returned directly, so a caller that edits one changes it for every step on
        /// that type.
        /// </summary>
        static Dictionary<string, List<xMemberInfo>> MemberCache = new Dictionary<string, List<xMemberInfo>>();

        public GameObject Target;
        /// <summary>
        /// Short type name (Type.Name, without namespace) of the component whose members are used;
        /// null means the GameObject itself is reflected.
        /// </summary>
        public string ComponentName;
        /// <summary>
        /// Zero-based position among the components with that same short name only: with two
        /// BoxCollider components and one Rigidbody, index 1 selects the second BoxCollider.
        /// </summary>
        public int ComponentNameIndex;
        /// <summary>
        /// Must match an xMemberInfo.Name from GetMemberInfos, e.g.
        /// "Transform/Translate/(Vector3)"; DoAction takes the second '/'-separated part,
        /// "Translate", to look the member up again.
        /// </summary>
        public string MemberName;
        /// <summary>
        /// Seconds OnAction waits before running; zero or a negative value runs the step at once.
        /// </summary>
        public float Delay;
        /// <summary>
        /// Started after DoAction, whatever its outcome, with its own Type as the argument.
        /// </summary>
        public xAction Finish;

        /// <summary>
        /// Each value array below is indexed by parameter position, not packed. A method (int,
        /// Vector3) uses Int32s[0] and Vector3s[1], and every array in use has one slot per
        /// parameter, so its other slots stay unused.
        /// </summary>
        public bool[] Booleans;
        public int[] Int32s;
        public float[] Singles;
        public string[] Strings;
        public Color[] Colors;
        public Rect[] Rects;
        public Vector2[] Vector2s;
        public Vector3[] Vector3s;
        public Vector4[] Vector4s;
        public Bounds[] Boundss;
        public AnimationCurve[] AnimationCurves;
        public UnityEngine.Object[] Objects;
        /// <summary>
        /// One entry per parameter. A value of -1 keeps the stored value; any other value is the
        /// index of a step in Action.Params whose Return replaces the argument when DoAction runs.
        /// </summary>
        public int[] Link;

        /// <summary>
        /// Only used in the log lines that DoAction writes.
        /// </summary>
        public string Title = "";
        public bool Active = true;
        /// <summary>
        /// Index of a step in Action.Params whose Return must be the bool true for this step to
        /// run; -1 disables the check.
        /// </summary>
        public int Condition = -1;

        /// <summary>
        /// Result of the last invoke. DoAction sets it to null before each call and leaves it null
        /// for field writes. Later steps read it through Condition and Link.
        /// </summary>
        public object Return;
        /// <summary>
        /// Resolved by GetMemberInfos from ComponentName and ComponentNameIndex; the copy
        /// constructor does not copy it, so a copy resolves it again.
        /// </summary>
        public Component Component;

        public xActionParam() { }
        /// <summary>
        /// Copies settings and value arrays into new arrays, so editing a copy's arrays leaves the
        /// source alone. Return and Component are not copied, and source arrays that are null or
        /// empty stay null here.
        /// </summary>
        public xActionParam(xActionParam AParam) {
            if(AParam == null)
                return;
            this.Title = AParam.Title;
            this.Active = AParam.Active;
            this.Target = AParam.Target;
            this.ComponentName = AParam.ComponentName;
            this.ComponentNameIndex = AParam.ComponentNameIndex;
            this.MemberName = AParam.MemberName;
            this.Delay = AParam.Delay;
            this.Condition = AParam.Condition;
            this.Finish = AParam.Finish;
            if(AParam.Booleans != null && AParam.Booleans.Length > 0) {
                this.Booleans = new bool[AParam.Booleans.Length];
                Array.Copy(AParam.Booleans, this.Booleans, this.Booleans.Length);
            }
            if(AParam.Int32s != null && AParam.Int32s.Length > 0) {
                this.Int32s = new int[AParam.Int32s.Length];
                Array.Copy(AParam.Int32s , this.Int32s , this.Int32s.Length);
            }
            if(AParam.Singles != null && AParam.Singles.Length > 0) {
                this.Singles = new float[AParam.Singles.Length];
                Array.Copy(AParam.Singles , this.Singles , this.Singles.Length);
            }
            if(AParam.Strings != null && AParam.Strings.Length > 0) {
                this.Strings = new string[AParam.Strings.Length];
                Array.Copy(AParam.Strings , this.Strings , this.Strings.Length);
            }
            if(AParam.Colors != null && AParam.Colors.Length > 0) {
                this.Colors = new Color[AParam.Colors.Length];
                Array.Copy(AParam.Colors , this.Colors , this.Colors.Length);
            }
            if(AParam.Rects != null && AParam.Rects.Length > 0) {
                this.Rects = new Rect[AParam.Rects.Length];
                Array.Copy(AParam.Rects , this.Rects , this.Rects.Length);
            }
            if(AParam.Vector2s != null && AParam.Vector2s.Length > 0) {
                this.Vector2s = new Vector2[AParam.Vector2s.Length];
                Array.Copy(AParam.Vector2s , this.Vector2s , this.Vector2s.Length);
            }
            if(AParam.Vector3s != null && AParam.Vector3s.Length > 0) {
                this.Vector3s = new Vector3[AParam.Vector3s.Length];
                Array.Copy(AParam.Vector3s , this.Vector3s , this.Vector3s.Length);
            }
            if(AParam.Vector4s != null && AParam.Vector4s.Length > 0) {
                this.Vector4s = new Vector4[AParam.Vector4s.Length];
                Array.Copy(AParam.Vector4s , this.Vector4s , this.Vector4s.Length);
            }
            if(AParam.Boundss != null && AParam.Boundss.Length > 0) {
                this.Boundss = new Bounds[AParam.Boundss.Length];
                Array.Copy(AParam.Boundss , this.Boundss , this.Boundss.Length);
            }
            // Array.Copy of reference-type elements copies references, so a copy shares the same
            // AnimationCurve instances and Unity objects with its source.
            if(AParam.AnimationCurves != null && AParam.AnimationCurves.Length > 0) {
                this.AnimationCurves = new AnimationCurve[AParam.AnimationCurves.Length];
                Array.Copy(AParam.AnimationCurves , this.AnimationCurves , this.AnimationCurves.Length);
            }
			if(AParam.Objects != null && AParam.Objects.Length > 0) {
				this.Objects = new UnityEngine.Object[AParam.Objects.Length];
				Array.Copy(AParam.Objects, this.Objects, this.Objects.Length);
			}
            if(AParam.Link != null && AParam.Link.Length > 0) {
                this.Link = new int[AParam.Link.Length];
                Array.Copy(AParam.Link , this.Link , this.Link.Length);
            }
        }

        /// <summary>
        /// A get converts to the member's declared parameter type, while a set chooses the array by
        /// the runtime type of the value.
        /// </summary>
        public object this[int Index] {
            get { return this.GetParam(Index); }
            set { this.SetParam(Index, value); }
        }

        /// <summary>
        /// Orders member entries by their Name key with string.CompareTo, a culture-sensitive
        /// comparison.
        /// </summary>
        static Comparison<xMemberInfo> CompareByName = new Comparison<xMemberInfo>(
            delegate(xMemberInfo x, xMemberInfo y) {
                return x.Name.CompareTo(y.Name);
            });

        /// <summary>
        /// Rebuilds every value array to fit the current member's signature. Call it after Target,
        /// ComponentName, ComponentNameIndex or MemberName change, so the slots line up with the
        /// parameter positions that GetParam and DoAction read.
        /// </summary>
        public void Initialize() {

            // Clearing first means that a member that cannot be found leaves every array null, and
            // GetParams then returns null.
            this.Booleans = null;
            this.Int32s = null;
            this.Singles = null;
            this.Strings = null;
            this.Colors = null;
            this.Rects = null;
            this.Vector2s = null;
            this.Vector3s = null;
            this.Vector4s = null;
            this.Boundss = null;
            this.AnimationCurves = null;
            this.Objects = null;
            this.Link = null;

            xMemberInfo MI = this.GetMemberInfo();
            if(MI == null)
                return;

            // Example: a method (int, Vector3, string) gives Objects and Link of length 3, Link =
            // {-1,-1,-1}, Int32s[0] = 0, Vector3s[1] = zero and Strings[2] = null, each of those
            // arrays with length 3.
            if(MI.Info.MemberType == MemberTypes.Method) {

                ParameterInfo[] PIs = (MI.Info as MethodInfo).GetParameters();
                if(PIs != null) {
                    // In this branch Objects and Link get one slot per parameter, so their lengths
                    // set the argument count for GetParam and GetParams; a parameterless method
                    // leaves both empty.
                    this.Objects = new UnityEngine.Object[PIs.Length];
                    this.Link = new int[PIs.Length];
                    for(int j = 0; j < Link.Length; j++)
                        this.Link[j] = -1;
                    // Every typed array allocated below gets this full length even when only one
                    // slot is used, so it can be indexed directly by parameter position.
                    int Length = PIs.Length;
                    for(int i = 0; i < PIs.Length; i++) {
                        Type Type =  PIs[i].ParameterType;
                        if(Type == typeof(bool)) {
                            if(this.Booleans == null)
                                this.Booleans = new bool[Length];
                            this.Booleans[i] = false;
                        } else if(Type == typeof(sbyte)) {
                            if(this.Int32s == null)
                                this.Int32s = new int[Length];
                            this.Int32s[i] = 0;
                        } else if(Type == typeof(byte)) {
                            if(this.Int32s == null)
                                this.Int32s = new int[Length];
                            this.Int32s[i] = 0;
                        } else if(Type == typeof(short)) {
                            if(this.Int32s == null)
                                this.Int32s = new int[Length];
                            this.Int32s[i] = 0;
                        } else if(Type == typeof(ushort)) {
                            if(this.Int32s == null)
                                this.Int32s = new int[Length];
                            this.Int32s[i] = 0;
                        } else if(Type == typeof(int)) {
                            if(this.Int32s == null)
                                this.Int32s = new int[Length];
                            this.Int32s[i] = 0;
                        } else if(Type == typeof(float)) {
                            if(this.Singles == null)
                                this.Singles = new float[Length];
                            this.Singles[i] = 0;
                        } else if(Type == typeof(Color)) {
                            if(this.Colors == null)
                                this.Colors = new Color[Length];
                            this.Colors[i] = new Color();
                        } else if(Type == typeof(Rect)) {
                            if(this.Rects == null)
                                this.Rects = new Rect[Length];
                            this.Rects[i] = new Rect();
                        } else if(Type == typeof(Vector2)) {
                            if(this.Vector2s == null)
                                this.Vector2s = new Vector2[Length];
                            this.Vector2s[i] = Vector2.zero;
                        } else if(Type == typeof(Vector3)) {
                            if(this.Vector3s == null)
                                this.Vector3s = new Vector3[Length];
                            this.Vector3s[i] = Vector3.zero;
                        } else if(Type == typeof(Vector4)) {
                            if(this.Vector4s == null)
                                this.Vector4s = new Vector4[Length];
                            this.Vector4s[i] = Vector4.zero;
                        } else if(Type == typeof(Bounds)) {
                            if(this.Boundss == null)
                                this.Boundss = new Bounds[Length];
                            this.Boundss[i] = new Bounds();
                        } else if(Type == typeof(AnimationCurve)) {
                            if(this.AnimationCurves == null)
                                this.AnimationCurves = new AnimationCurve[Length];
                            this.AnimationCurves[i] = null;
                        } else {
                            if(this.Strings == null)
                                this.Strings = new string[Length];
                            this.Strings[i] = null;
                        }
                    }
                }
                
            } else if(MI.Info.MemberType == MemberTypes.Field) {

                // A field takes exactly one value at slot 0, so every array built here has length
                // 1.
                FieldInfo FI = MI.Info as FieldInfo;
                this.Objects = new UnityEngine.Object[1];
                this.Link = new int[] {-1};
                int Length = 1;

                Type Type = FI.FieldType;

                int j = 0;
                // These are separate if statements rather than an else chain, but a field has a
                // single type, so at most one of them matches.
                if(Type == typeof(bool)) {
                    if(this.Booleans == null)
                        this.Booleans = new bool[Length];
                    this.Booleans[j] = false;
                }
                if(Type == typeof(sbyte)) {
                    if(this.Int32s == null)
                        this.Int32s = new int[Length];
                    this.Int32s[j] = 0;
                }
                if(Type == typeof(byte)) {
                    if(this.Int32s == null)
                        this.Int32s = new int[Length];
                    this.Int32s[j] = 0;
                }
                if(Type == typeof(short)) {
                    if(this.Int32s == null)
                        this.Int32s = new int[Length];
                    this.Int32s[j] = 0;
                }
                if(Type == typeof(ushort)) {
                    if(this.Int32s == null)
                        this.Int32s = new int[Length];
                    this.Int32s[j] = 0;
                }
                if(Type == typeof(int)) {
                    if(this.Int32s == null)
                        this.Int32s = new int[Length];
                    this.Int32s[j] = 0;
                }
                if(Type == typeof(float)) {
                    if(this.Singles == null)
                        this.Singles = new float[Length];
                    this.Singles[j] = 0;
                }
                if(Type == typeof(Color)) {
                    if(this.Colors == null)
                        this.Colors = new Color[Length];
                    this.Colors[j] = new Color();
                }
                if(Type == typeof(Rect)) {
                    if(this.Rects == null)
                        this.Rects = new Rect[Length];
                    this.Rects[j] = new Rect();
                }
                if(Type == typeof(Vector2)) {
                    if(this.Vector2s == null)
                        this.Vector2s = new Vector2[Length];
                    this.Vector2s[j] = Vector2.zero;
                }
                if(Type == typeof(Vector3)) {
                    if(this.Vector3s == null)
                        this.Vector3s = new Vector3[Length];
                    this.Vector3s[j] = Vector3.zero;
                }
                if(Type == typeof(Vector4)) {
                    if(this.Vector4s == null)
                        this.Vector4s = new Vector4[Length];
                    this.Vector4s[j] = Vector4.zero;
                }
                if(Type == typeof(Bounds)) {
                    if(this.Boundss == null)
                        this.Boundss = new Bounds[Length];
                    this.Boundss[j] = new Bounds();
                }
                if(Type == typeof(AnimationCurve)) {
                    if(this.AnimationCurves == null)
                        this.AnimationCurves = new AnimationCurve[Length];
                    this.AnimationCurves[j] = null;
                }
                // Unlike the method branch, Strings is allocated for every field type, so slot 0
                // exists for whichever type GetParam reads as text.
                if(this.Strings == null)
                    this.Strings = new string[Length];
                this.Strings[j] = null;
            }
        }

        /// <summary>
        /// Lists the public static and instance fields and methods of the reflected type whose
        /// types IsActionParam accepts, and returns null when Target is null. After the first call
        /// for a type, the list comes from MemberCache.
        /// </summary>
        public List<xMemberInfo> GetMemberInfos() {

            if(this.Target == null)
                return null;

            // When no component is resolved, the members of the GameObject type itself are listed.
            Type Type = this.Target.GetType();
            if(this.ComponentName != null) {
                // In the editor the component is searched again on each call, so changes to
                // ComponentName or ComponentNameIndex take effect. At runtime a component found
                // once is kept. Only a match assigns Component, so with no match any earlier value
                // stays.
                if(Application.isEditor || this.Component == null) {
                    int index = 0;
                    Component[] Components =  this.Target.GetComponents<Component>();
                    // ComponentNameIndex counts the components of the named type only.
                    foreach(Component Component in Components) {
                        if(Component.GetType().Name == this.ComponentName) {
                            if(index == this.ComponentNameIndex)
                                this.Component = Component;
                            index++;
                        }
                    }
                }
                // Once Component is set, its type replaces the GameObject type for both the
                // reflection and the cache key.
                if(this.Component != null) {
                    Type = this.Component.GetType();
                }
            }

            // The cache is keyed by the full type name, so types of one short name in different
            // namespaces keep their own member lists.
            string key = Type.FullName;
            if(MemberCache.ContainsKey(key))
                return MemberCache[key];

            // Public property accessors come back as methods named get_ and set_, and they are
            // listed like any other method whose parameter types pass.
            MemberInfo[] MemberInfos = Type.GetMembers( BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance );
            List<xMemberInfo> xMemberInfos = new List<xMemberInfo>();
            foreach(MemberInfo MemberInfo in MemberInfos) {
                StringBuilder Name = new StringBuilder();
                Name.Append(MemberInfo.DeclaringType.Name);
                Name.Append('/');
                Name.Append(MemberInfo.Name);

                // Example: a SetSize(float, int) declared on Box yields
                // "Box/SetSize/(Single,Int32)", and a parameterless Stop yields "Box/Stop/(null)".
                if(MemberInfo.MemberType == MemberTypes.Method) {
                    bool Flag = true;
                    Name.Append("/(");
                    int index = 0;
                    ParameterInfo[] PIs = (MemberInfo as MethodInfo).GetParameters();
                    foreach(ParameterInfo PI in PIs) {
                        // A single unsupported parameter type drops the whole method; its
                        // half-built Name is discarded.
                        if(IsActionParam(PI.ParameterType) == false) {
                            Flag = false;
                            break;
                        }
                        if(index > 0)
                            Name.Append(',');
                        Name.Append(PI.ParameterType.Name);
                        index++;
                    }
                    if(Flag) {
                        if(index == 0)
                            Name.Append("null");
                        Name.Append(')');
						// Methods with these names are never listed, whatever their parameters.
						if(MemberInfo.Name.Equals("Initialize") == false &&
							MemberInfo.Name.Equals("Reset") == false &&
							MemberInfo.Name.Equals("Awake") == false &&
							MemberInfo.Name.Equals("Start") == false &&
							MemberInfo.Name.Equals("Update") == false &&
							MemberInfo.Name.Equals("FixedUpdate") == false &&
							MemberInfo.Name.Equals("LateUpdate") == false) {
								xMemberInfo xMemberInfo = new xMemberInfo();
								xMemberInfo.Info = MemberInfo;
								xMemberInfo.Name = Name.ToString();
								xMemberInfos.Add(xMemberInfo);
						}
                    }
                } else if(MemberInfo.MemberType == MemberTypes.Field) {
                    FieldInfo FI = MemberInfo as FieldInfo;
                    if(IsActionParam(FI.FieldType)) {
                        xMemberInfo xMemberInfo = new xMemberInfo();
                        xMemberInfo.Info = MemberInfo;
                        xMemberInfo.Name = Name.ToString();
                        xMemberInfos.Add(xMemberInfo);
                    }
                }
            }
            // Sorted before caching, so every caller sees the same order.
            xMemberInfos.Sort(CompareByName);
            MemberCache[key] = xMemberInfos;
            return xMemberInfos;
        }

        /// <summary>
        /// Finds the entry whose Name equals MemberName by a linear scan. It returns null when
        /// Target is null, when MemberName is null or matches nothing, or when the type no longer
        /// has the member.
        /// </summary>
        public xMemberInfo GetMemberInfo() {
            List<xMemberInfo> xMemberInfos = this.GetMemberInfos();
            if(xMemberInfos == null)
                return null;

            foreach(xMemberInfo xMemberInfo in xMemberInfos)
                if(xMemberInfo.Name == this.MemberName)
                    return xMemberInfo;

            return null;
        }

        /// <summary>
        /// Builds the argument array for Invoke, with one converted value per slot of Objects. A
        /// member without parameters gives null, which Invoke accepts for a parameterless method.
        /// </summary>
        public object[] GetParams() {
            if(this.Objects == null || this.Objects.Length == 0)
                return null;

            object[] Params = new object[this.Objects.Length];
            for(int i = 0; i < Params.Length; i++)
                Params[i] = this.GetParam(i);

            return Params;
        }

        /// <summary>
        /// Returns the stored value at Index, converted to the member's declared type. It gives
        /// null for an index out of range, for a missing member, for a type with no branch below
        /// such as object, and for any exception, for instance when the matching typed array is
        /// still null.
        /// </summary>
        public object GetParam(int Index) {
            try {
                if(this.Target == null)
                    return null;

                xMemberInfo xMemberInfo = this.GetMemberInfo();
                if(xMemberInfo == null)
                    return null;

                Type Type = null;
                if(xMemberInfo.Info.MemberType == MemberTypes.Method) {
                    ParameterInfo[] PIs = (xMemberInfo.Info as MethodInfo).GetParameters();
                    if(PIs == null)
                        return null;
                    if(Index < 0 || Index >= PIs.Length)
                        return null;
                    Type = PIs[Index].ParameterType;
                } else if(xMemberInfo.Info.MemberType == MemberTypes.Field) {
                    Type = (xMemberInfo.Info as FieldInfo).FieldType;
                    // A field has only slot 0, so any other index gives null.
                    if(Index != 0)
                        return null;
                }

                if(this.Objects == null)
                    return null;
                
                if(Index < 0 || Index >= this.Objects.Length)
                    return null;

                if(Type == typeof(bool))                            return this.Booleans[Index];
                // The small integer types are stored widened in Int32s and are converted back to
                // their declared type here.
                if(Type == typeof(sbyte))                            return xConvert.ToSByte(this.Int32s[Index], 0);
                if(Type == typeof(byte))                            return xConvert.ToByte(this.Int32s[Index], 0);
                if(Type == typeof(short))                            return xConvert.ToInt16(this.Int32s[Index], 0);
                if(Type == typeof(ushort))                            return xConvert.ToUInt16(this.Int32s[Index], 0);
                if(Type == typeof(int))                                return this.Int32s[Index];
                // uint, long, ulong, double and DateTime have no typed array, so they are parsed
                // from their text in Strings.
                if(Type == typeof(uint))                            return xConvert.ToUInt32(this.Strings[Index], 0);
                if(Type == typeof(long))                            return xConvert.ToInt64(this.Strings[Index], 0);
                if(Type == typeof(ulong))                            return xConvert.ToUInt64(this.Strings[Index], 0);
                if(Type == typeof(float))                            return this.Singles[Index];
                if(Type == typeof(double))                            return xConvert.ToDouble(this.Strings[Index], 0);
                if(Type == typeof(string))                            return this.Strings[Index];
				if(Type == typeof(DateTime))							return xConvert.ToDateTime(this.Strings[Index], default(DateTime));
				if(Type == typeof(Color))                            return this.Colors[Index];
				if(Type == typeof(Rect))                            return this.Rects[Index];
				if(Type == typeof(Vector2))                            return this.Vector2s[Index];
				if(Type == typeof(Vector3))                            return this.Vector3s[Index];
				if(Type == typeof(Vector4))                            return this.Vector4s[Index];
				if(Type == typeof(Bounds))                            return this.Boundss[Index];
				if(Type == typeof(AnimationCurve))                  return this.AnimationCurves[Index];
				// Any UnityEngine.Object subclass argument, such as a Transform or a Material, is
				// read from Objects.
				if(Type.IsSubclassOf(typeof(UnityEngine.Object)))   return this.Objects[Index];

			} catch {

			}
            return null;
        }

        /// <summary>
        /// Chooses the target array from the runtime type of Value, not from the member's
        /// signature. A null Value is ignored. Index is not range-checked here, so an index out of
        /// range or an array that Initialize did not allocate throws.
        /// </summary>
        public void SetParam(int Index, object Value) {
            if(Value == null)
                return;

            Type Type = Value.GetType();

			if(Type == typeof(bool))                                { this.Booleans[Index] = xConvert.ToBoolean(Value, false); return; }
			if(Type == typeof(sbyte))                               { this.Int32s[Index] = xConvert.ToInt32(Value, 0); return; }
			if(Type == typeof(byte))                                { this.Int32s[Index] = xConvert.ToInt32(Value, 0); return; }
			if(Type == typeof(short))                               { this.Int32s[Index] = xConvert.ToInt32(Value, 0); return; }
			if(Type == typeof(ushort))                              { this.Int32s[Index] = xConvert.ToInt32(Value, 0); return; }
			if(Type == typeof(int))                                 { this.Int32s[Index] = xConvert.ToInt32(Value, 0); return; }
			if(Type == typeof(float))                               { this.Singles[Index] = xConvert.ToSingle(Value, 0); return; }
			if(Type == typeof(Color))                               { this.Colors[Index] = (Color)Value; return; }
			if(Type == typeof(Rect))                                { this.Rects[Index] = (Rect)Value; return; }
			if(Type == typeof(Vector2))                             { this.Vector2s[Index] = (Vector2)Value; return; }
			if(Type == typeof(Vector3))                             { this.Vector3s[Index] = (Vector3)Value; return; }
			if(Type == typeof(Vector4))                             { this.Vector4s[Index] = (Vector4)Value; return; }
			if(Type == typeof(Bounds))                              { this.Boundss[Index] = (Bounds)Value; return; }
			if(Type == typeof(AnimationCurve))                      { this.AnimationCurves[Index] = (AnimationCurve)Value; return; }
			if(Type.IsSubclassOf(typeof(UnityEngine.Object)))       { this.Objects[Index] = (UnityEngine.Object)Value; return; }

			// Any other type is written as text through xConvert.ToString into Strings[Index],
			// where GetParam parses it back for uint, long, ulong, double and DateTime.
			this.Strings[Index] = xConvert.ToString(Value, null);
        }

        /// <summary>
        /// Decides which parameter and field types let a member be listed by GetMemberInfos; every
        /// type here except object also has a branch in GetParam.
        /// </summary>
        public static bool IsActionParam(Type Type) {
			if(Type == typeof(bool)) return true;
			if(Type == typeof(sbyte)) return true;
			if(Type == typeof(byte)) return true;
			if(Type == typeof(short)) return true;
			if(Type == typeof(ushort)) return true;
			if(Type == typeof(int)) return true;
			if(Type == typeof(uint)) return true;
			if(Type == typeof(long)) return true;
			if(Type == typeof(ulong)) return true;
			if(Type == typeof(float)) return true;
			if(Type == typeof(double)) return true;
			if(Type == typeof(string)) return true;
			if(Type == typeof(DateTime)) return true;
			if(Type == typeof(Color)) return true;
			if(Type == typeof(Rect)) return true;
			if(Type == typeof(Vector2)) return true;
			if(Type == typeof(Vector3)) return true;
			if(Type == typeof(Vector4)) return true;
			if(Type == typeof(Bounds)) return true;
			if(Type == typeof(AnimationCurve)) return true;
			if(Type.IsSubclassOf(typeof(UnityEngine.Object))) return true;
			if(Type == typeof(object)) return true;

			return false;
        }

        /// <summary>
        /// Entry point for running this step; an inactive step does nothing and does not start
        /// Finish either.
        /// </summary>
        public void OnAction(xAction Action) {
            if(this.Active == false)
                return;
            if(this.Delay <= 0) {
                this.DoAction(Action);
            } else {
                // A delayed run uses xActionManager.Instance to host the coroutine, and Finish is
                // started only after the delay has passed.
                xActionManager.Instance.StartCoroutine(OnDelayAction(Action));
            }
        }

        IEnumerator OnDelayAction(xAction Action) {
            // WaitForSeconds counts scaled time, so a timeScale of 0 holds the step.
            yield return new WaitForSeconds(Delay);
            this.DoAction(Action);
        }

        /// <summary>
        /// Finish is started in the finally block, so the next step runs whether this one was
        /// skipped by its condition, failed or succeeded.
        /// </summary>
        void DoAction(xAction Action) {
            // This return sits before the try, so a step without a Target also skips Finish.
            if(this.Target == null)
                return;
            try {
                // Example: Condition = 2 runs the call only if Action.Params[2].Return is the bool
                // true. A missing index, null, false or any value that is not a bool skips the
                // call, and the finally below still starts Finish.
                if(this.Condition != -1) {
                    if(Action.Params == null || Action.Params.Count <= this.Condition)
                        return;
                    object r = Action.Params[this.Condition].Return;
                    if((r is bool) == false || (bool)r == false)
                        return;
                }
                xMemberInfo xMemberInfo = this.GetMemberInfo();
                if(xMemberInfo != null && this.MemberName != null) {
                    this.Return = null;
                    // MemberName is split again to get the plain member name: for
                    // "Transform/Translate/(Vector3)", MemberName[1] is "Translate".
                    string[] MemberName = this.MemberName.Split('/');
                    if(MemberName.Length < 2)
                        return;
                    if(xMemberInfo.Info.MemberType == MemberTypes.Method) {
                        ParameterInfo[] PIs = (xMemberInfo.Info as MethodInfo).GetParameters();
                        // The parameter types are passed to GetMethod below, so the exact overload
                        // listed under MemberName is the one invoked.
                        Type[] types = new Type[PIs.Length];
                        for (var i = 0; i < PIs.Length; i++) {
                            types[i] = PIs[i].ParameterType;
                        }
                        object[] Params = this.GetParams();
                        if(this.Link != null) {
                            for(int i = 0; i < this.Link.Length; i++) {
                                // A linked argument takes the Return of another step. The
                                // conversion target is the runtime type of the stored value; when
                                // the stored value is null, the Return's own type is used and the
                                // Return is passed unchanged.
                                if(this.Link[i] != -1) {
                                    var returnValue = Action.Params[this.Link[i]].Return;
                                    // Example: a stored int 0 linked to a step whose Return is the
                                    // string "12" goes through xConvert.ToInt32, while a Return of
                                    // the same type is used directly. A null Return throws here
                                    // and ends in the catch below.
                                    Type paramType = Params[i] == null ? returnValue.GetType() : Params[i].GetType();
                                    Type returnType = returnValue.GetType();
                                    if(paramType == returnType){
                                        Params[i] = returnValue;
                                    }else if(paramType == typeof(bool))                                {     Params[i] = xConvert.ToBoolean(returnValue, false);  }
                                    else if(paramType == typeof(sbyte))                                {     Params[i] = xConvert.ToSByte(returnValue, 0);  }
                                    else if(paramType == typeof(byte))                                {     Params[i] = xConvert.ToByte(returnValue, 0);  }
                                    else if(paramType == typeof(short))                                {     Params[i] = xConvert.ToInt16(returnValue, 0);  }
                                    else if(paramType == typeof(ushort))                            {     Params[i] = xConvert.ToUInt16(returnValue, 0);  }
                                    else if(paramType == typeof(int))                                {     Params[i] = xConvert.ToInt32(returnValue, 0);  }
                                    else if(paramType == typeof(uint))                            {     Params[i] = xConvert.ToUInt32(returnValue, 0);  }
                                    else if(paramType == typeof(long))                            {     Params[i] = xConvert.ToInt64(returnValue, 0);  }
                                    else if(paramType == typeof(ulong))                            {     Params[i] = xConvert.ToUInt64(returnValue, 0);  }
                                    else if(paramType == typeof(float))                            {     Params[i] = xConvert.ToSingle(returnValue, 0);  }
                                    else if(paramType == typeof(double))                            {     Params[i] = xConvert.ToDouble(returnValue, 0);  }
                                    else if(paramType == typeof(string))                            {     Params[i] = xConvert.ToString(returnValue, null);  }
                                    else if(paramType == typeof(DateTime))                            {     Params[i] = xConvert.ToDateTime(returnValue, default(DateTime));  }
                                    else {
                                        // Other mismatches, such as a Vector3 argument linked to a
                                        // Color Return, are only logged, and the stored value is
                                        // passed instead.
                                        xDebug.Log(xDebug.eLogLevel.DebugNormal, xUnityTag.FontColor(string.Format("xActionParam.DoAction.Link({0}) != Return({1})", paramType.Name, returnType.Name), "#ff0000ff"));
                                    }
                                }
                            }
                        }
                        // With no component, the method is looked up on the runtime type of the
                        // GameObject.
                        if(this.Component == null) {
                            Type TargetType = this.Target.GetType();
                            // If the name and parameter types no longer match a method, GetMethod
                            // returns null and the resulting exception is handled by the catch
                            // below.
                            this.Return = TargetType.GetMethod(MemberName[1], types).Invoke(this.Target, Params);
                            xDebug.Log(xDebug.eLogLevel.DebugNormal,
                                xUnityTag.FontColor(string.Format("ACTION : {0}/{1}/{2} ⇒ {3}/{4}( {{{5}}} ) ⇒ {6}", Action.name, Action.Title, this.Title, this.Target.name, MemberName[1], xSerialize<object>.ToString(Params), xSerialize<object>.ToString(this.Return)), "#ffa500ff"));
                        } else {
                            Type ComponentType = this.Component.GetType();
                            this.Return = ComponentType.GetMethod(MemberName[1], types).Invoke(this.Component, Params);
                            xDebug.Log(xDebug.eLogLevel.DebugNormal,
                                xUnityTag.FontColor(string.Format("ACTION : {0}/{1}/{2} ⇒ {3}/{4}/{5}( {{{6}}} ) ⇒ {7}", Action.name, Action.Title, this.Title, this.Target.name, ComponentType.Name, MemberName[1], xSerialize<object>.ToString(Params), xSerialize<object>.ToString(this.Return)), "#ffa500ff"));
                        }
                    } else if(xMemberInfo.Info.MemberType == MemberTypes.Field) {
                        // A field step writes the stored slot 0 value. Link is not applied to
                        // fields, and Return stays null.
                        object Param = this.GetParam(0);
                        if(this.Component == null) {
                            Type TargetType = this.Target.GetType();
                            TargetType.GetField(MemberName[1]).SetValue(this.Target, Param);
                            xDebug.Log(xDebug.eLogLevel.DebugNormal,
                                xUnityTag.FontColor(string.Format("ACTION : {0}/{1}/{2} ⇒ {3}/{4}={5}", Action.name, Action.Title, this.Title, this.Target.name, MemberName[1], xSerialize<object>.ToString(Param)), "#ffa500ff"));
                        } else {
                            Type ComponentType = this.Component.GetType();
                            ComponentType.GetField(MemberName[1]).SetValue(this.Component, Param);
                            xDebug.Log(xDebug.eLogLevel.DebugNormal,
                                xUnityTag.FontColor(string.Format("ACTION : {0}/{1}/{2} ⇒ {3}/{4}/{5}={6}", Action.name, Action.Title, this.Title, this.Target.name, ComponentType.Name, MemberName[1], xSerialize<object>.ToString(Param)), "#ffa500ff"));
                        }
                    }
                }
            }catch(Exception e) {
                // Every failure in the step, including reflection and conversion errors, is logged
                // at Release level instead of reaching the caller.
                xDebug.Log(xDebug.eLogLevel.Release, xUnityTag.FontColor("Exception : " + e.Message, "#ff0000ff"));
            }finally {
                // Runs even when the condition check or a guard returned early or an exception was
                // caught, so a chain of steps continues.
                if(this.Finish != null)
                    this.Finish.OnAction(Finish.Type);
            }
        }

    }
}
