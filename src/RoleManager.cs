/*
 * Indexes the RoleController on each direct child by its role, and shows only the roles whose
 * default scene matches on a scene change.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoleManager : MonoBehaviour
{
    Dictionary<RoleID, RoleController> roleController = new Dictionary<RoleID, RoleController>();
    private void Awake()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            RoleController controller = transform.GetChild(i).GetComponent<RoleController>();
            // On a duplicate role, the first child in hierarchy order is kept and later ones are
            // ignored.
            if (!roleController.ContainsKey(controller.role))
            {
                roleController.Add(controller.role, controller);
            }
        }
    }

    public void ChangeScene(Constant.Scene _scene)
    {
        foreach (var  kv in roleController)
        {
            kv.Value.HideShow(kv.Value.scene == _scene);
        }
    }

    public RoleController GetRoleController(RoleID role)
    {
        if (roleController.ContainsKey(role))
        {
            return roleController[role];
        }
        return null;
    }

}
