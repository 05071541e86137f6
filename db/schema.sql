-- The eStore database for PostgreSQL, with seed data.
CREATE TABLE "user" (username char(20) PRIMARY KEY, password varchar(50) NOT NULL, firstname varchar(50), lastname varchar(50), credit numeric(19,4) NOT NULL DEFAULT 0);
CREATE TABLE category (categoryid serial PRIMARY KEY, categoryname varchar(50) NOT NULL);
CREATE TABLE product (productid serial PRIMARY KEY, categoryid int NOT NULL, productname varchar(50) NOT NULL, productdesc varchar(200), price numeric(19,4) NOT NULL, username char(20) NOT NULL, onsale boolean NOT NULL DEFAULT true);
CREATE TABLE cart (cartid serial PRIMARY KEY, username char(20) NOT NULL, productid int NOT NULL);
CREATE TABLE sale (saleid serial PRIMARY KEY, buyer char(20) NOT NULL, seller char(20) NOT NULL, productid int NOT NULL, price numeric(19,4) NOT NULL, saledate timestamp NOT NULL DEFAULT now());

CREATE PROCEDURE edit_cart(buyerusername char(20), ownerusername char(20), price numeric, productid int, INOUT error int) LANGUAGE plpgsql AS $$
#variable_conflict use_variable
BEGIN
  IF (SELECT u.credit FROM "user" u WHERE u.username = buyerusername) < price THEN
    error := 1;
    RETURN;
  END IF;
  UPDATE "user" u SET credit = u.credit - price WHERE u.username = buyerusername;
  UPDATE "user" u SET credit = u.credit + price WHERE u.username = ownerusername;
  INSERT INTO sale (buyer, seller, productid, price) VALUES (buyerusername, ownerusername, productid, price);
  UPDATE product p SET onsale = false WHERE p.productid = productid;
  DELETE FROM cart c WHERE c.productid = productid;
  error := 0;
END $$;

INSERT INTO "user" VALUES ('admin', 'admin', 'Site', 'Admin', 0), ('ali', 'ali123', 'Ali', 'Rezaei', 500), ('sara', 'sara123', 'Sara', 'Karimi', 300);
INSERT INTO category (categoryname) VALUES ('Books'), ('Games');
INSERT INTO product (categoryid, productname, productdesc, price, username) VALUES
  (1, 'C# in Depth', 'Second hand', 40, 'ali'), (2, 'Chess set', 'Wooden', 25, 'ali'),
  (1, 'SQL Basics', 'Like new', 30, 'sara'), (2, 'Puzzle', '1000 pieces', 15, 'sara');

-- The game item shop's tables.
CREATE TABLE member (username varchar(50) PRIMARY KEY, password varchar(50) NOT NULL, points int NOT NULL DEFAULT 0);
CREATE TABLE player (username varchar(50) PRIMARY KEY, nickname varchar(50) NOT NULL);
CREATE TABLE itemtemplate (templateid int PRIMARY KEY, name varchar(50) NOT NULL, pic varchar(50) NOT NULL, categoryid int NOT NULL, needsex int NOT NULL);
CREATE TABLE estore (storeid serial PRIMARY KEY, templateid int NOT NULL, price int NOT NULL, oldprice int NOT NULL DEFAULT 0);
CREATE TABLE runetemplate (templateid int PRIMARY KEY, nexttemplateid int, name varchar(50) NOT NULL, baselevel int NOT NULL);
CREATE TABLE estorebuy (buyid serial PRIMARY KEY, username varchar(50) NOT NULL, storeid int NOT NULL, count int NOT NULL, buydate timestamp NOT NULL DEFAULT now());

INSERT INTO member VALUES ('gamer', 'gamer123', 10000), ('tanker', 'tanker123', 500);
INSERT INTO player VALUES ('gamer', 'Gunner');
INSERT INTO itemtemplate VALUES (1001, 'Iron Helmet', 'helmet1', 1, 1), (1002, 'Silk Dress', 'dress1', 5, 2), (1003, 'Power Rune', 'rune1', 25, 0), (1004, 'Power Rune II', 'rune2', 25, 0);
INSERT INTO estore (templateid, price, oldprice) VALUES (1001, 100, 0), (1002, 250, 300), (1003, 80, 0), (1004, 120, 150);
INSERT INTO runetemplate VALUES (1003, 1004, 'Power', 1);
