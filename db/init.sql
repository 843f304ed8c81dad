-- Run once as root over the socket on a new data folder: the site's database and its own account for TCP.
create database if not exists renvenix character set utf8mb4 collate utf8mb4_general_ci;
create user if not exists 'renvenix'@'127.0.0.1' identified by 'renvenix_site';
create user if not exists 'renvenix'@'localhost' identified by 'renvenix_site';
grant all privileges on renvenix.* to 'renvenix'@'127.0.0.1';
grant all privileges on renvenix.* to 'renvenix'@'localhost';
flush privileges;
