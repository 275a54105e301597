/*
 * Shows the detail screen for one general. Setting General fills the name, talk and description
 * labels and puts the general's guide image on a new material. OnReChoice just closes the screen.
 * OnChoice sends the recruit request for this general, hands the guide step on, closes the screen
 * and rearranges the scene list.
 */
using UnityEngine;
using com.think;
using com.think.messages;

public class SixSecGeneralView : SceneViewer {

    public UITexture texture;
    public UILabel labelName;
    public UILabel labelTalk;
    public UILabel labelType;

    private SSGeneralItem mGeneral;

    public com.think.manager.guide.GuideItem GuideItem { get; set; }
    public SSGeneralItem General { set { mGeneral = value; Init(); } }

    private void Init() {
        labelName.text = mGeneral.generalName;
        labelTalk.text = mGeneral.generalTalk;
        labelType.text = mGeneral.generalSpecialDesc;

        // A new Material is made each time General is set, with the hero image loaded from the
        // guide resources; it is destroyed with the screen.
        Material mat = new Material(Shader.Find("Unlit/Transparent Colored"));
        Texture2D maintext = Utils.LoadTextureAsResource("guide/" + mGeneral.generalImage) as Texture2D;
        mat.mainTexture = maintext;

        texture.material = mat;
    }

    protected override void _OnDestroy() {
        base._OnDestroy();
        // The material made in Init is freed here along with the screen.
        Destroy(texture.material);
    }

    private void OnReChoice() {
        OnBack();
    }

    private void OnChoice() {
        // The request carries this general's id between fixed arguments.
        RequestFactory.SendPlayerRecruitGeneralRequest(8, mGeneral.generalId,0,255);
        com.think.manager.guide.GuideManager.instance.handleGuide(GuideItem);
        OnBack();
        // After a choice, 50110 becomes the default and locked scene, and 50125 is dropped from
        // the scene ids and removed.
        SceneManager.Instance.defaultSceneId = 50110;
        SceneManager.Instance.AddLockScene(50110);
        SceneManager.Instance.RemoveSceneId(50125);
        SceneManager.Instance.RemoveScene(50125);
    }

}
