/*
 * Holds a named boolean literal whose value starts as true and can be read or changed through its
 * properties.
 */
using System;
using Boolean = System.Boolean;

namespace BooleanValuedFunctionMinimumFinder
{
    class Literal
    {
        private string name;
        private Boolean value;

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public Boolean Value
        {
            get
            {
                return value;
            }
            set
            {
                // The setter's implicit value parameter hides the field of the same name, so
                // this.value is needed to assign the field.
                this.value = value;
            }
        }

        public Literal(String name)
        {
            this.name = name;
            this.value = true;
        }
    }
}
