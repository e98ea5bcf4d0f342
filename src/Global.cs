/*
 * Holds the whole dialogue script as one static dictionary from node id to DialogueInfoConfig,
 * built once when Global is first touched. Each node's EventCompletion maps a branch key to
 * commands. Each command is an EventCompletionType cast to int, paired with its integer arguments,
 * such as the next node id for Dialogue. The one node with optionTxt1 and optionTxt2 keys its
 * branches 1 and 2, while nodes without options put their commands under key 0. An empty
 * EventCompletion ends a chain, and every dictionary key equals the id set inside its node.
 */
using System.Collections.Generic;

/// <summary>
/// Being static, dialogueConfig below is created during Global's type initialization. An exception
/// thrown while building it surfaces as a TypeInitializationException, and Global stays unusable
/// for the rest of the run.
/// </summary>
public static class Global
{
    /// <summary>
    /// Nodes 5 and 7 concatenate DataManager's PlayerData.PlayerName into their content while this
    /// field is initialized. The name is read once and baked into the strings, so a later
    /// SetCurrentPathAndData or rename leaves them showing the old value. The DataManager singleton
    /// must already hold a non-null PlayerData at that moment, or the dereference throws during
    /// type initialization.
    /// </summary>
    public static DialogueConfig dialogueConfig = new DialogueConfig();

    /// <summary>
    /// Its single field is a public mutable dictionary, so any caller can add or replace nodes at
    /// run time, and all readers of Global.dialogueConfig see the change.
    /// </summary>
    public class DialogueConfig
    {
        /// <summary>
        /// Node 0 leads to 1. In node 1, branch 1 moves to 2, runs AddMoney with 5000 and runs
        /// GuideDataSave with 1,1. Branch 2 moves to 3, runs AddHappy with -30 and runs
        /// GuideDataSave with 1,2. Nodes 2 and 3 end there. A second chain runs from 4 to 10 one
        /// step at a time, a third from 11 to 16 and a fourth from 17 to 18. No node in this table
        /// points at 4, 11 or 17. GuideDataSave carries two arguments; the other commands carry
        /// one. Nodes 2 and 3 leave roleid unset.
        /// </summary>
        public Dictionary<int, DialogueInfoConfig> config = new Dictionary<int, DialogueInfoConfig>()
        {
            {
                0,new DialogueInfoConfig()
                {
                    id=0,
                    type = 0,//类型: 0:表示说话 1:表示分支选择
                    roleid=-1,//-1:代表没有头像
                    name = "旁 白",//对话框的标题: 可以是NPC姓名，也可以为空
                    content = "你看着手里的休书，一脸蒙比的四下张望，四周的景色像是进入了影视城一般，近前有几个壮汉和一个女子，为首的女子面带鄙视的看着你。",//对话内容
                    EventCompletion=new Dictionary<int,Dictionary<int,List<int>>>()//指令集
                    {
                        {
                            0,new Dictionary<int,List<int>>()
                            {
                                {
                                    (int)EventCompletionType.Dialogue,new List<int>
                                    {
                                        1
                                    }
                                }
                            }
                        }

                    }
                }
            },
            {
                1,new DialogueInfoConfig()
                {
                    id=1,
                    type = 0,
                    roleid=-1,
                    name = "旁 白",
                    content = "你看着面前这个穿着古怪的女人和几个凶神恶煞的打手，阵仗着实唬人，就是她递给你一封休书，是否签字画押？",
                    optionTxt1="是",
                    optionTxt2="否",
                    EventCompletion=new Dictionary<int,Dictionary<int,List<int>>>()//指令集
                    {
                        {
                            1,new Dictionary<int,List<int>>()
                            {
                                {
                                    (int)EventCompletionType.Dialogue,new List<int>
                                    {
                                        2
                                    }
                                },

                                { (int)EventCompletionType.AddMoney,new List<int>
                                    {
                                        5000
                                    }
                                },

                                {
                                   (int)EventCompletionType.GuideDataSave,new List<int>
                                   {
                                    1,1
                                   }
                                }
                            }
                        },
                        {
                            2,new Dictionary<int,List<int>>()
                            {
                                { (int)EventCompletionType.Dialogue,new List<int>
                                    {
                                        3
                                    }
                                },

                                { (int)EventCompletionType.AddHappy,new List<int>
                                    {
                                        -30
                                    }

                                },

                                {
                                   (int)EventCompletionType.GuideDataSave,new List<int>
                                   {
                                    1,2
                                   }
                                }
                            }
                        }

                    }
                }
            },
            {
                2,new DialogueInfoConfig()
                {
                     id=2,
                    type = 0,
                    name = "钱 庄 老 板",
                     content = "识时务者为俊杰！我们庄主能看上你夫人是你夫人的福气，这是我们庄主赏你的！我们走···",
                     EventCompletion=new Dictionary<int,Dictionary<int,List<int>>>()//指令集
                    {
                    }
                }
            },
            {
                3,new DialogueInfoConfig()
                {
                     id=3,
                    type = 0,
                    name = "钱 庄 老 板",
                     content = "死鸭子嘴硬！给我打！\n不签也罢，结果都是一样的，欠我们钱庄如此巨额的银两，用你妻女家产抵债不过分吧，我们走！",
                     EventCompletion=new Dictionary<int,Dictionary<int,List<int>>>()//指令集
                    {
                    }
                }
            },
            {
                4,new DialogueInfoConfig()
                {
                     id=4,
                    type = 0,
                    name = "我",
                    roleid=1,
                     content = "唉呦~年轻人不讲武德，偷袭我这大小伙子，拍戏了不起啊！看我不告你！",
                     EventCompletion=new Dictionary<int,Dictionary<int,List<int>>>()//指令集
                    {
                        {
                            0,new Dictionary<int,List<int>>()
                            {
                                {
                                    (int)EventCompletionType.Dialogue,new List<int>
                                    {
                                        5
                                    }
                                }
                            }
                        }

                    }
                }
            },
            {
                5,new DialogueInfoConfig()
                {
                     id=5,
                    type = 0,
                    roleid=-1,
                    name = "路 人 甲",
                     content = "这不是"+MonoSingleton<DataManager>.GetSingleton().PlayerData.PlayerName +"大少爷吗？啧啧啧，诺大的家业竟被那黑心钱庄做局侵吞连带着妻女都赔了去，真是风水轮流转啊，惨！",
                    EventCompletion=new Dictionary<int,Dictionary<int,List<int>>>()//指令集
                    {
                        {
                            0,new Dictionary<int,List<int>>()
                            {
                                {
                                    (int)EventCompletionType.Dialogue,new List<int>
                                    {
                                        6
                                    }
                                }
                            }
                        }

                    }

                }
            },
            {
                6,new DialogueInfoConfig()
                {
                     id=6,
                    type = 0,
                    name = "路 人 乙",
                    roleid=-1,
                     content = "噗嗤！大快人心，以往和他借钱从不外借，抠门守财奴，这下好了吧，人财两空，我要去放一挂爆竹庆祝一下！",
                    EventCompletion=new Dictionary<int,Dictionary<int,List<int>>>()//指令集
                    {
                        {
                            0,new Dictionary<int,List<int>>()
                            {
                                {
                                    (int)EventCompletionType.Dialogue,new List<int>
                                    {
                                        7
                                    }
                                }
                            }
                        }

                    }
                }
            },
            {
                7,new DialogueInfoConfig()
                {
                     id=7,
                    type = 0,
                    name = "我",
                    roleid=1,
                     content = MonoSingleton<DataManager>.GetSingleton().PlayerData.PlayerName +"？怎么这么熟悉，啊！是败家老祖！",
                     EventCompletion=new Dictionary<int,Dictionary<int,List<int>>>()//指令集
                    {
                        {
                            0,new Dictionary<int,List<int>>()
                            {
                                {
                                    (int)EventCompletionType.Dialogue,new List<int>
                                    {
                                        8
                                    }
                                }
                            }
                        }

                    }
                }
            },
            {
                8,new DialogueInfoConfig()
                {
                     id=8,
                    type = 0,
                    name = "我",
                    roleid=1,
                     content = "不是吧啊sir，这也能穿？但祖产已然败光，补救怕是不行！月光宝盒，对了！",
                     EventCompletion=new Dictionary<int,Dictionary<int,List<int>>>()//指令集
                    {
                        {
                            0,new Dictionary<int,List<int>>()
                            {
                                {
                                    (int)EventCompletionType.Dialogue,new List<int>
                                    {
                                        9
                                    }
                                }
                            }
                        }

                    }
                }
            },
            {
                9,new DialogueInfoConfig()
                {
                     id=9,
                    type = 0,
                    name = "我",
                    roleid=1,
                     content = "记得当时我念了星爷的那句菠萝菠萝蜜才穿越的，东西呢？",
                     EventCompletion=new Dictionary<int,Dictionary<int,List<int>>>()//指令集
                    {
                        {
                            0,new Dictionary<int,List<int>>()
                            {
                                {
                                    (int)EventCompletionType.Dialogue,new List<int>
                                    {
                                        10
                                    }
                                }
                            }
                        }

                    }
                }
            },
            {
                10,new DialogueInfoConfig()
                {
                     id=10,
                    type = 0,
                    name = "我",
                    roleid=1,
                     content = "菠萝菠萝蜜？菠萝菠萝蜜！",
                     EventCompletion=new Dictionary<int,Dictionary<int,List<int>>>()//指令集
                    {
                    }
                }
            },
            {
                11,new DialogueInfoConfig()
                {
                     id=11,
                    type = 0,
                    name = "我",
                    roleid=1,
                     content = "不会吧！还真的有用唉，但给我个破杂志能干嘛用呢？",
                     EventCompletion=new Dictionary<int,Dictionary<int,List<int>>>()//指令集
                    {
                        {
                            0,new Dictionary<int,List<int>>()
                            {
                                {
                                    (int)EventCompletionType.Dialogue,new List<int>
                                    {
                                        12
                                    }
                                }
                            }
                        }

                    }
                }
            },
            {
                12,new DialogueInfoConfig()
                {
                     id=12,
                    type = 0,
                    name = "女 路 人",
                    roleid=-1,
                     content = "哇～这画本里的衣服好漂亮啊，就是穿的也太少了吧！",
                     EventCompletion=new Dictionary<int,Dictionary<int,List<int>>>()//指令集
                    {
                        {
                            0,new Dictionary<int,List<int>>()
                            {
                                {
                                    (int)EventCompletionType.Dialogue,new List<int>
                                    {
                                        13
                                    }
                                }
                            }
                        }

                    }
                }
            },
            {
                13,new DialogueInfoConfig()
                {
                     id=13,
                    type = 0,
                    name = "我",
                    roleid=1,
                     content = "这也叫少？还有更少的呢~",
                     EventCompletion=new Dictionary<int,Dictionary<int,List<int>>>()//指令集
                    {
                        {
                            0,new Dictionary<int,List<int>>()
                            {
                                {
                                    (int)EventCompletionType.Dialogue,new List<int>
                                    {
                                        14
                                    }
                                }
                            }
                        }

                    }
                }
            },
            {
                14,new DialogueInfoConfig()
                {
                     id=14,
                    type = 0,
                    name = "女 路 人",
                    roleid=-1,
                     content = "讨厌~官人你好坏，我好喜欢！",
                     EventCompletion=new Dictionary<int,Dictionary<int,List<int>>>()//指令集
                    {
                        {
                            0,new Dictionary<int,List<int>>()
                            {
                                {
                                    (int)EventCompletionType.Dialogue,new List<int>
                                    {
                                        15
                                    }
                                }
                            }
                        }

                    }
                }
            },
            {
                15,new DialogueInfoConfig()
                {
                     id=15,
                    type = 0,
                    name = "我",
                    roleid=1,
                     content = "服装设计师？真是条暴富的捷径！让这个年代掀起一波维密风吧！",
                     EventCompletion=new Dictionary<int,Dictionary<int,List<int>>>()//指令集
                    {
                        {
                            0,new Dictionary<int,List<int>>()
                            {
                                {
                                    (int)EventCompletionType.Dialogue,new List<int>
                                    {
                                        16
                                    }
                                }
                            }
                        }

                    }
                }
            },
            {
                16,new DialogueInfoConfig()
                {
                     id=16,
                    type = 0,
                    name = "我",
                    roleid=1,
                     content = "黑心的钱庄，夺我家产，咱们走着瞧，日后定将你连根拔起！",
                     EventCompletion=new Dictionary<int,Dictionary<int,List<int>>>()//指令集
                    {

                    }
                }
            },
            {
                17,new DialogueInfoConfig()
                {
                     id=17,
                    type = 0,
                    name = "路 人 甲",
                    roleid=-1,
                     content = "嘿！伙计，听说天喵衣馆最近在招人呢，那里面可都是女工，听说不乏美女呢！嘿嘿~带薪看美女，我要去试试！",
                     EventCompletion=new Dictionary<int,Dictionary<int,List<int>>>()//指令集
                    {
                        {
                            0,new Dictionary<int,List<int>>()
                            {
                                {
                                    (int)EventCompletionType.Dialogue,new List<int>
                                    {
                                        18
                                    }
                                }
                            }
                        }

                    }
                }
            },
            {
                18,new DialogueInfoConfig()
                {
                     id=18,
                    type = 0,
                    name = "我",
                    roleid=1,
                     content = "天喵衣馆？我现在一穷二白，正好手里有这本维密杂志，这份工作我要定了！（并不是为了美女）",
                     EventCompletion=new Dictionary<int,Dictionary<int,List<int>>>()//指令集
                    {
                    }
                }
            },
        };
    }
}
