using UnityEngine;

//marks a string field which holds a tag name, so that the inspector offers the project's tags
public class TagSelectorAttribute : PropertyAttribute
{
}
