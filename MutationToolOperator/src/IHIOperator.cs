/*
 * Creates field-hiding mutants: for each class declared in the parsed file, it adds a field with
 * the same name and type as an accessible field inherited from its base class, marked new. The
 * first VisitCompilationUnit call walks the tree, so VisitTypeDeclaration fills Candidates. ToHide
 * then matches each candidate to its reflected type and lists the base fields it can hide. Each
 * later call removes the field added last time and inserts the next one, keeping its place across
 * calls with TypeKey and FieldCounter. clearVisits resets that position so a new run starts over.
 */
using ICSharpCode.NRefactory.Ast;
using ICSharpCode.NRefactory.Visitors;
using System.Collections.Generic;
using System.Linq;
using MutationTool;
using System.Reflection;


namespace MutationTool.Operator
{
    public class IHIOperator : AbstractOperator
    {
        /// <summary>
        /// Cache of hideable base fields per declared type; it holds only types with at least one
        /// such field.
        /// </summary>
        private Dictionary<TypeDeclaration, List<FieldInfo>> toHide = null;
        /// <summary>
        /// Type that got the last inserted field; it marks where the next call resumes.
        /// </summary>
        private TypeDeclaration TypeKey = null;
        /// <summary>
        /// Index into TypeKey's list of the next field to insert.
        /// </summary>
        private int FieldCounter = 0;
        /// <summary>
        /// Field inserted by the last call, removed again at the start of the next one.
        /// </summary>
        private FieldDeclaration added = null;
        private bool finished = false;

        public Dictionary<TypeDeclaration, List<FieldInfo>> ToHide
        {
            get
            {
                // An empty result is not cached, so a file with no hideable fields rebuilds the
                // list on every access.
                if (toHide == null || toHide.Count == 0)
                {
                    toHide = new Dictionary<TypeDeclaration, List<FieldInfo>>();
                    for (int id = 0; id < Candidates.Count; id++)
                    {
                        // Candidates are matched to reflected types by simple name within
                        // currentNamespace; a type that cannot be found is skipped.
                        currentType = mutatedFile.project.findType((Candidates[id] as TypeDeclaration).Name, currentNamespace);

                        List<FieldInfo> fieldsToHide = new List<FieldInfo>();
                        if (currentType == null)
                        {
                            continue;
                        }

                        if (currentType != null && currentType.BaseType != null && currentType != null)
                        {
                            FieldInfo[] derivedTypeFields = currentType.GetFields(BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                            // Instance fields visible from the base type, which can also come from
                            // types further up its hierarchy.
                            FieldInfo[] baseTypeFields = currentType.BaseType.GetFields(BindingFlags.FlattenHierarchy | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                            for (int i = 0; i < baseTypeFields.Length; i++)
                            {
                                // if base class type field is private, or internal to another
                                // assembly, not add field
                                if (baseTypeFields[i].IsPrivate || ((baseTypeFields[i].IsAssembly || baseTypeFields[i].IsFamilyAndAssembly) && baseTypeFields[i].DeclaringType.Assembly != currentType.Assembly))
                                    continue;

                                bool shouldAdd = true;
                                for (int j = 0; j < derivedTypeFields.Length; j++)
                                {
                                    // The derived type already declares a field with this name and
                                    // type, so it already hides it.
                                    if (baseTypeFields[i].Name == derivedTypeFields[j].Name && baseTypeFields[i].FieldType.Equals(derivedTypeFields[j].FieldType))
                                    {
                                        shouldAdd = false;
                                        break;
                                    }
                                }

                                if (shouldAdd)
                                {
                                    // Skips a name and type pair already in the list, so each
                                    // field is inserted only once.
                                    foreach (FieldInfo f in fieldsToHide)
                                        if (f.FieldType.Equals(baseTypeFields[i].FieldType) && f.Name.Equals(baseTypeFields[i].Name))
                                        {
                                            shouldAdd = false;
                                            break;
                                        }

                                    if (shouldAdd)
                                        fieldsToHide.Add(baseTypeFields[i]);
                                }

                            }
                            if (fieldsToHide.Count > 0)
                                toHide.Add(Candidates[id] as TypeDeclaration, fieldsToHide);

                        }
                    }
                }
                return toHide;
            }
        }

        public override string Information
        {
            get { return "Hiding variable insertion"; }
        }

        public override OperatorTypes OperatorType
        {
            get { return OperatorTypes.Object; }
        }

        public override object VisitCompilationUnit(CompilationUnit cu, object data)
        {
            if (!finished)
                base.VisitCompilationUnit(cu, data);
            finished = true;
            // Undo the previous mutant so that each mutant holds exactly one inserted field.
            if (added != null && TypeKey != null)
            {
                TypeKey.Children.Remove(added);
            }
            if ((ToHide.Count == 0)) return null;
            System.Collections.IEnumerator itor = ToHide.Keys.GetEnumerator();
            bool hasKey = false;
            // The search resumes at TypeKey by walking the key order again. It relies on ToHide
            // keeping its keys between calls, which it does until clearVisits.
            if (TypeKey != null)
            {
                hasKey = itor.MoveNext();
                while (hasKey && itor.Current != TypeKey)
                    hasKey = itor.MoveNext();
            }
            else hasKey = itor.MoveNext();
            if (!hasKey) return null;

            // Move to the next type once this type's fields are used up. With A:[x,y] and B:[z],
            // the calls insert x, then y, then z. On the fourth call B's count is 1, FieldCounter
            // is 1, MoveNext fails and null is returned.
            if (ToHide[(itor.Current as TypeDeclaration)].Count <= FieldCounter)
            {
                hasKey = itor.MoveNext();
                FieldCounter = 0;
            }

            if (!hasKey) return null;

            TypeKey = itor.Current as TypeDeclaration;
            VariableDeclaration vd = new VariableDeclaration(ToHide[itor.Current as TypeDeclaration][FieldCounter].Name);
            FieldInfo fi = ToHide[itor.Current as TypeDeclaration][FieldCounter];

            // Copies the base field's access and storage modifiers. For a protected readonly field
            // this yields Protected | Readonly, and New is added below.
            Modifiers? m = null;
            if (fi.IsAssembly)
            {
                m = Modifiers.Internal;
            }
            if (fi.IsFamily)
            {
                m = Modifiers.Protected;
            }
            if (fi.IsFamilyAndAssembly)
            {
                // Reflection's family-and-assembly access is written here as private protected.
                m = Modifiers.Private | Modifiers.Protected;
            }
            if (fi.IsFamilyOrAssembly)
            {
                m = Modifiers.Internal | Modifiers.Protected;
            }
            if (fi.IsPrivate)
            {
                m = Modifiers.Private;
            }
            if (fi.IsPublic)
            {
                m = Modifiers.Public;
            }
            if (fi.IsInitOnly)
            {
                if (m.HasValue)
                {
                    m |= Modifiers.Readonly;
                }
                else m = Modifiers.Readonly;
            }
            if (fi.IsLiteral) // it's a value which is known at compile-time
            {
                if (m.HasValue)
                {
                    m |= Modifiers.Const;
                }
                else m = Modifiers.Const;
            }
            if (fi.IsStatic)
            {
                if (m.HasValue)
                {
                    m |= Modifiers.Static;
                }
                else m = Modifiers.Static;
            }

            // New is always added so that the inserted field explicitly hides the inherited one.
            if (!m.HasValue)
            {
                m = Modifiers.New;
            }
            else
            {
                m |= Modifiers.New;
            }
            // The type is written as C# names it in full, e.g. int or
            // System.Collections.Generic.List<int>, so it needs no using of the file.
            added = new FieldDeclaration(new List<AttributeSection>(), new TypeReference(MutationTool.TreeAnalizer.TypeGenerator.typeName(ToHide[itor.Current as TypeDeclaration][FieldCounter].FieldType)), m.Value);
            added.Fields.Add(vd);
            TypeKey.AddChild(added);
            // The mutated line span comes from TypeKey and its enclosing parents.
            mutatedLineBegin = getRecursiveParentLineBegin(TypeKey);
            mutatedLineEnd = getRecursiveParentLineEnd(TypeKey);
            application = true;
            appliedMutants++;
            // Advance so the next call inserts the following field of the same type.
            FieldCounter++;
            return null;
        }

        public override object VisitTypeDeclaration(TypeDeclaration typeDeclaration, object data)
        {
            // Once a mutant has been applied, later walks collect no further types.
            if (application) return null;

            base.VisitTypeDeclaration(typeDeclaration, data);
            Candidates.Add(typeDeclaration);
            return null;
        }

        /// <summary>
        /// Resets all hiding state together so the next run rebuilds ToHide and starts from the
        /// first type.
        /// </summary>
        protected override void clearVisits()
        {
            base.clearVisits();
            toHide = null;
            TypeKey = null;
            FieldCounter = 0;
            added = null;
            finished = false;
        }
    }
}
