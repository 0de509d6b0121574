/*
 * Editor-time tool that rewires an imported level under this object, and the names of imported
 * objects decide the result. ParseLevel removes ZoomHandler from direct children not named main.
 * For every ZoomHandler left, it rebuilds the mask and item lists from child names and strips
 * InteractiveZone from masks. It then turns mask sprites into box colliders and sets which objects
 * start active. Finally, each mask under a main object gets a fresh ZoomZone pointing at the
 * matching zoom child.
 */
using UnityEngine;
public class LevelParser : MonoBehaviour {

    void Start() {
    }

    void Update() {

    }

    public void ParseLevel() {
        // Only direct children are checked here; handlers on deeper objects remain and are rebuilt
        // below.
        foreach (Transform child in gameObject.transform) {
            if (child.gameObject.name.ToLower().Contains("main")) {
                continue;
            }

            if (child.gameObject.GetComponent<ZoomHandler>()) {
                DestroyImmediate(child.gameObject.GetComponent<ZoomHandler>());
            }


        }

        ZoomHandler[] handlers = gameObject.GetComponentsInChildren<ZoomHandler>(true);
        foreach (ZoomHandler handler in handlers) {
            // The lists are cleared and refilled, so running the import again gives the same lists
            // instead of duplicates.
            if (handler.maskList.Count != 0) {
                handler.maskList.Clear();
            }
            if (handler.itemList.Count != 0) {
                handler.itemList.Clear();
            }
            foreach (Transform child in handler.transform) {
                // Background children are never added; a child whose name contains both mask and
                // item goes into both lists.
                if (child.name.ToLower().Contains("background")) {
                    continue;
                }


                if (child.name.ToLower().Contains("mask")) {
                    handler.maskList.Add(child.gameObject);
                    if (child.gameObject.GetComponent<InteractiveZone>()) {
                        DestroyImmediate(child.gameObject.GetComponent<InteractiveZone>());
                    }
                }
                if (child.name.ToLower().Contains("item")) {
                    handler.itemList.Add(child.gameObject);
                }
            }
        }

        // Order matters: masks get their colliders before ConnectMaskWithZoom adds ZoomZone to
        // them.
        DeleteSpriteRenderers();
        EnableStartObjects();
        ConnectMaskWithZoom();
        print("Imported");
    }

    void ConnectMaskWithZoom() {
        foreach (Transform component in gameObject.GetComponentsInChildren<Transform>(true)) {
            // The root's own transform is included in the results, so it is skipped by name.
            if (component.gameObject.name == gameObject.name) {
                continue;
            }
            if (component.gameObject.transform.parent.gameObject.name.ToLower().Contains("main") &&
                component.gameObject.name.ToLower().Contains("mask")) {
                // Camera settings from an existing ZoomZone are carried over before it is
                // replaced; zero values count as unset and leave the new zone's defaults.
                Vector2 cameraPos = Vector2.zero;
                float cameraSize = 0;
                if (component.gameObject.GetComponent<ZoomZone>()) {
                    cameraPos = component.gameObject.GetComponent<ZoomZone>().CameraPos;
                    cameraSize = component.gameObject.GetComponent<ZoomZone>().CameraSize;
                    DestroyImmediate(component.gameObject.GetComponent<ZoomZone>());
                }
                var newZoomZone = component.gameObject.AddComponent<ZoomZone>();
                foreach (Transform zoom in gameObject.transform) {
                    // Example: a mask named Mask_Desk becomes _desk after lowercasing and removing
                    // mask, so a child named Zoom_Desk matches. If several children match, the
                    // last one wins.
                    if (zoom.gameObject.name.ToLower().Contains(component.gameObject.name.ToLower().Replace("mask", string.Empty))) {
                        if (cameraPos != Vector2.zero) {
                            newZoomZone.CameraPos = cameraPos;
                        }
                        if (cameraSize != 0) {
                            newZoomZone.CameraSize = cameraSize;
                        }
                        newZoomZone.zoom = zoom.gameObject;
                    }
                }
            }
        }
    }

    void EnableStartObjects() {
        foreach (Transform component in gameObject.GetComponentsInChildren<Transform>(true)) {
            // Because && binds tighter than ||, two groups are skipped and keep their active
            // state: objects whose name contains the root's name, and masks under a main parent.
            if (component.gameObject.name.Contains(gameObject.name) || component.parent.name.ToLower().Contains("main") &&
                component.gameObject.name.ToLower().Contains("mask")) {
                continue;
            } else if (component.gameObject.name.ToLower().Contains("background")) {
                component.gameObject.SetActive(true);
                continue;
            }
            // Everything else starts active only if its name contains start.
            if (component.gameObject.name.ToLower().Contains("start")) {
                component.gameObject.SetActive(true);
            }
            else {
                component.gameObject.SetActive(false);
            }
        }
    }

    void DeleteSpriteRenderers() {
        foreach (SpriteRenderer sprite in gameObject.GetComponentsInChildren<SpriteRenderer>(true)) {
            if (sprite.gameObject.name.ToLower().Contains("mask")) {
                if (!sprite.gameObject.GetComponent<BoxCollider2D>()) {
                    sprite.gameObject.AddComponent<BoxCollider2D>();
                }
                // The collider is added while the sprite is still present, so BoxCollider2D can
                // size itself to the sprite.
                DestroyImmediate(sprite);
            }
        }
    }
}
