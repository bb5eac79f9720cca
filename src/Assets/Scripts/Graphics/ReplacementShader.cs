/*
 * While enabled, including in the editor, renders the attached camera with replacementShader and
 * leaves the camera untouched if no shader is set. Normal shaders are restored on disable.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ReplacementShader : MonoBehaviour
{
    public Shader replacementShader;

    private void OnEnable()
    {
        if (replacementShader == null)
        {
            return;
        }
        GetComponent<Camera>().SetReplacementShader(replacementShader, string.Empty);
    }

    private void OnDisable()
    {
        GetComponent<Camera>().ResetReplacementShader();
    }
}
