/*
 * Pairs a permission name and type with its value, which is always held as a string.
 */
using System;

namespace QuaroNor.Dto {
    public class PermissionDto {
        public PermissionDto(string name, PermissionType type, string value) {
            Name = name;
            Type = type;
            Value = value;
        }

        public string         Name { get; set; }
        public PermissionType Type { get; set; }
        public string        Value { get; set; }
    }
}
